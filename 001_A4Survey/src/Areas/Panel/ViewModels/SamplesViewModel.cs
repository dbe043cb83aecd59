/*
 * Holds a samples list's panel name and the user's permissions to modify, delete, read PII and use
 * a custom export.
 */
namespace A4Survey.Areas.Panel.ViewModels
{
    public class SamplesViewModel
    {
        public bool CanModify { get; set; }

        public bool CanDelete { get; set; }

        public string PanelName { get; set; }

        public bool HasCustomExport { get; set; }

        public bool CanReadPII { get; set; }

        public SamplesViewModel()
        {
        }
    }
}
