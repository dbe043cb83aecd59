/*
 * Holds a width and size pair for a selector, the UseS2 flag, and a fallback size that defaults to
 * "Medium".
 */
namespace A4Survey.Areas.Survey.Models
{
    public class WidthSizeSelectorModel
    {
        public WidthSizeSelectorModel(bool useS2, string width, string size, string defaultSize = "Medium")
        {
            UseS2 = useS2;
            Width = width;
            Size = size;
            DefaultSize = defaultSize;
        }
        
        public bool UseS2 { get; set; }
        public string Width { get; set; }
        public string Size { get; set; }
        public string DefaultSize { get; set; }
    }
}
