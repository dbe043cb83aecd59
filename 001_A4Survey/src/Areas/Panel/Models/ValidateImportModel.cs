/*
 * Carries the panel name, import id, status and commit permission for the import validation
 * screen.
 */
using Evsano.API.Panel;

namespace A4Survey.Areas.Panel.Models
{
    public class ValidateImportModel
    {
        public ValidateImportModel() { }

        public string PanelName { get; set; }
        public int ImportationId { get; set; }
        public ImportStatus ImportStatus { get; set; }

        public bool CanCommit { get; set; }
    }
}
