/*
 * Holds permission flags and display settings for the panelist list page. Every flag starts false
 * and PanelName starts null until the caller sets them.
 */
namespace A4Survey.Areas.Panel.Models
{
    public class PanelistsModel
    {
        public PanelistsModel()
        {

        }

        public bool CanModify { get; set; }
        public bool CanDelete { get; set; }
        public bool CanReadPII { get; set; }
        public bool CanViewExportPanelist { get; set; }

        public string PanelName { get; set; }

        public bool HasCustomExport { get; set; }

        public bool EnablePanelistTraceability { get; set; }

        public bool FilterIsMaximized { get; set; }
    }
}
