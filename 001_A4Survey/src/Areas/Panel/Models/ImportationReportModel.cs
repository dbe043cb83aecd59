/*
 * Two view models for import reporting. The first pairs an import's summary DTO with the
 * EditPanelistsModel holding its row errors. The second is a flat record describing one import:
 * who ran it, which file, its status and its last change.
 */
using Evsano.API.Panel;

namespace A4Survey.Areas.Panel.Models
{
    public class ImportationReportModel 
    {
        public ImportationReportModel() { }

        public PanelImportSummaryDTO SummaryDTO { get; set; }
        public EditPanelistsModel PanelistModel { get; set; }
        public int ImportationId { get; set; }
        public int Size { get; set; }

    }

    /// <summary>
    /// Status and ErrorMessage are plain strings here, with no link to the ImportStatus enum.
    /// </summary>
    public class ImportationReportSummaryModel 
    {
        public ImportationReportSummaryModel() { }
        public int ImportationId { get; set; }
        public string ImportedBy { get; set; }
        public string FileName { get; set; }
        public System.DateTime ImportedOn { get; set; }
        public string Group { get; set; }
        public string LastModifiedBy { get; set; }

        public int Size { get; set; }
        public System.DateTime LastModifiedOn { get; set; }
        public string Status { get; set; }
        public string ErrorMessage { get; set; }
    }
}
