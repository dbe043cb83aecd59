/*
 * Fetches three theme property sets for image choices: one for the image itself and one each for
 * its selected and highlighted states. All three are kept whole, and no individual values are
 * copied out.
 */
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Themes;

namespace A4Survey.Models
{
    public class ImageEditorModel
    {
        public ImageEditorModel(ITheme theme)
        {
            ThemeManager manager = new ThemeManager(theme);
            ImageProperties = manager.GetThemeProperties(ThemeElementType.ChoiceImage);
            SelectedProperties = manager.GetThemeProperties(ThemeElementType.SelectedImageChoice);
            HighlightedProperties = manager.GetThemeProperties(ThemeElementType.HighlightedImageChoice);
        }

        public ThemeProperties ImageProperties { get; set; }
        public ThemeProperties SelectedProperties { get; set; }
        public ThemeProperties HighlightedProperties { get; set; }
    }
}
