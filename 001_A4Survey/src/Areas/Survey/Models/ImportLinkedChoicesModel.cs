/*
 * Extends the file import model with an ImportedRows string for importing linked choices.
 */
using A4Survey.Models;

namespace A4Survey.Areas.Survey.Models
{
    public class ImportLinkedChoicesModel : ImportFileModel
    {
        public string ImportedRows { get; set; }

        public ImportLinkedChoicesModel() { }
    }
}
