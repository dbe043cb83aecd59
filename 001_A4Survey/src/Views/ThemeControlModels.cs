using Evsano.API.Themes;

namespace A4Survey.Models
{
    // The models of the theme editor's small property controls (Areas/Home/Views/Shared/ThemeEditor/Controls).
    // The editor views build them inline, from a theme element's properties or from one value, and hand each to
    // its control partial, which writes the value with the CSS property it edits.

    /// <summary>One CSS value edited by a control: the value, the CSS property and the label shown beside it.</summary>
    public class BorderStyleControlModel
    {
        public BorderStyleControlModel(string value, string cssProperty, string label)
        {
            Value = value;
            CssProperty = cssProperty;
            Label = label;
        }

        public string Value { get; set; }

        public string CssProperty { get; set; }

        public string Label { get; set; }
    }

    /// <summary>A colour of an element (the colour picker control).</summary>
    public class ColorPickerControlModel
    {
        public ColorPickerControlModel(string value, string cssProperty, string label)
        {
            Value = value;
            CssProperty = cssProperty;
            Label = label;
        }

        public string Value { get; set; }

        public string CssProperty { get; set; }

        public string Label { get; set; }
    }

    /// <summary>A size of an element with its unit ("px" or "%").</summary>
    public class DimensionControlModel
    {
        public DimensionControlModel(string value, string cssProperty, string label, string unit)
        {
            Value = value;
            CssProperty = cssProperty;
            Label = label;
            Unit = unit;
        }

        public string Value { get; set; }

        public string CssProperty { get; set; }

        public string Label { get; set; }

        public string Unit { get; set; }
    }

    /// <summary>The width of a border.</summary>
    public class BorderWidthControlModel : DimensionControlModel
    {
        public BorderWidthControlModel(string value, string cssProperty, string label, string unit) : base(value, cssProperty, label, unit)
        {
        }
    }

    /// <summary>
    /// The width of one side's padding or margin. The control writes the padding or the margin family of class
    /// names, as the CSS property it edits is a padding ("padding-top") or a margin ("margin-top").
    /// </summary>
    public class WidthControlModel : DimensionControlModel
    {
        public WidthControlModel(string value, string cssProperty, string label, string unit) : base(value, cssProperty, label, unit)
        {
        }

        public bool Padding
        {
            get { return CssProperty != null && CssProperty.StartsWith("padding"); }
        }
    }

    /// <summary>An element's border: its width, colour and style.</summary>
    public class BorderControlModel
    {
        public BorderControlModel(ThemeProperties properties)
        {
            BorderWidth = properties.GetPropertyValue("border-width");
            BorderColor = properties.GetPropertyValue("border-color");
            BorderStyle = properties.GetPropertyValue("border-style");
        }

        public string BorderWidth { get; set; }

        public string BorderColor { get; set; }

        public string BorderStyle { get; set; }
    }

    /// <summary>An element's vertical alignment (top, middle or bottom).</summary>
    public class VerticalAlignControlModel
    {
        public VerticalAlignControlModel(ThemeProperties properties)
        {
            Value = properties.GetPropertyValue("vertical-align");
        }

        public string Value { get; set; }
    }

    /// <summary>
    /// An element's height and width, each in pixels or in percent. The defaults stand for a size that the theme
    /// does not store.
    /// </summary>
    public class HeightWidthControlModel
    {
        public HeightWidthControlModel(ThemeProperties properties, string defaultHeight = null, string defaultWidth = null, bool heightInPrc = false, bool widthInPrc = false)
        {
            Height = properties.GetPropertyValue("height", defaultHeight);
            Width = properties.GetPropertyValue("width", defaultWidth);
            HeightInPrc = heightInPrc;
            WidthInPrc = widthInPrc;
        }

        public string Height { get; set; }

        public string Width { get; set; }

        public bool HeightInPrc { get; set; }

        public bool WidthInPrc { get; set; }
    }

    /// <summary>
    /// An element's background image (the image given, empty for none) with its position and repeat; the position
    /// and repeat lists are shown only where the caller asks for them.
    /// </summary>
    public class BackgroundImageControlModel
    {
        public BackgroundImageControlModel(ThemeProperties properties, string image, bool showPositionControls)
        {
            Image = image ?? string.Empty;
            ImagePosition = properties.GetPropertyValue("background-position");
            ImageRepeat = properties.GetPropertyValue("background-repeat");
            ShowPositionControls = showPositionControls;
        }

        public string Image { get; set; }

        public string ImagePosition { get; set; }

        public string ImageRepeat { get; set; }

        public bool ShowPositionControls { get; set; }
    }
}
