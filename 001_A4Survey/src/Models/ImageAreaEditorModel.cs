/*
 * Collects the image map styling from a theme. It keeps the image element's property set and reads
 * background colours for a selected and a highlighted image area, each with "inherit" as the
 * fallback argument.
 */
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Themes;

namespace A4Survey.Models
{
    public class ImageAreaEditorModel
    {
        public ImageAreaEditorModel(ITheme theme)
        {
            ThemeManager manager = new ThemeManager(theme);
            ImageAreaProperties = manager.GetThemeProperties(ThemeElementType.ImageMapImage);
            // The selected and highlighted property sets are locals, so only their colours leave
            // the constructor.
            ThemeProperties SelectedProperties = manager.GetThemeProperties(ThemeElementType.SelectedImageArea);
            ThemeProperties HighlightedProperties = manager.GetThemeProperties(ThemeElementType.HighlightedImageArea);

            SelectedBackgroundColor = SelectedProperties.GetPropertyValue("background-color", "inherit");
            HighlightedBackgroundColor = HighlightedProperties.GetPropertyValue("background-color", "inherit");
        }

        public ThemeProperties ImageAreaProperties { get; set; }
        public string SelectedBackgroundColor { get; set; }
        public string HighlightedBackgroundColor { get; set; }
    }
}
