/*
 * Options for the panel attribute selector; limited selection defaults to 10 items, and reading
 * PII is allowed unless turned off.
 */
namespace A4Survey.Areas.Panel.Models
{
    public class PanelAttributeSelectorModel
    {
        public int PanelId { get; set; }
        public string Attributes { get; set; }
        public bool ShowFilters { get; set; }
        public bool IncludeSystemAttributes { get; set; } 
        public bool EnableLimitedSelection { get; set; }
        public int LimitCount { get; set; } = 10;
        public bool CanReadPII { get; set; } = true;
    }
}
