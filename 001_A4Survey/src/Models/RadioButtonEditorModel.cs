/*
 * Gathers the radio button styling and image paths from a theme for one language, with the same
 * shape and rules as the checkbox model.
 */
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Themes;
using static A4Survey.Helpers.LookAndFeelHelpers;

namespace A4Survey.Models
{
    public class RadioButtonEditorModel
    {
        public RadioButtonEditorModel(ITheme theme, string language)
        {
            ThemeManager manager = new ThemeManager(theme);
            Properties = manager.GetThemeProperties(ThemeElementType.RadioButton);
            // A null radio button type in the theme is treated as Button, and only Image makes
            // ImageDisplay "block".
            RadioButtonType = theme.RadioButtonType != null ? (ThemeButtonType)theme.RadioButtonType : ThemeButtonType.Button;
            ImageDisplay = RadioButtonType == ThemeButtonType.Image ? "block" : "none";
            // The unselected and selected image paths are both resolved for the given language.
            DefaultImageSelector = GetTranslatableText(theme, ThemeDefaultTextItem.RadioButtonImage, language);
            HoverImageSelector = GetTranslatableText(theme, ThemeDefaultTextItem.RadioButtonSelectedImage, language);
        }
        public ThemeProperties Properties { get; set; }
        public ThemeButtonType RadioButtonType { get; set; }
        public string ImageDisplay { get; set; }
        public string DefaultImageSelector { get; set; }
        public string HoverImageSelector { get; set; }
    }
}
