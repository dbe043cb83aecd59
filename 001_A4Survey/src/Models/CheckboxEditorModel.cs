/*
 * Gathers the checkbox styling and image paths from a theme for one language, and decides whether
 * the image variant of the checkbox is shown.
 */
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Themes;
using static A4Survey.Helpers.LookAndFeelHelpers;

namespace A4Survey.Models
{
    public class CheckboxEditorModel
    {
        public CheckboxEditorModel(ITheme theme, string language)
        {
            ThemeManager manager = new ThemeManager(theme);
            Properties = manager.GetThemeProperties(ThemeElementType.CheckBox);
            // A null checkbox type in the theme is treated as Button.
            CheckboxType = theme.CheckBoxButtonType != null ? (ThemeButtonType)theme.CheckBoxButtonType : ThemeButtonType.Button;
            // Only the Image type shows the image area. Button and any other value hide it.
            ImageDisplay = CheckboxType == ThemeButtonType.Image ? "block" : "none";
            // The unselected and selected image paths are both resolved for the given language.
            DefaultImageSelector = GetTranslatableText(theme, ThemeDefaultTextItem.CheckBoxImage, language);
            HoverImageSelector = GetTranslatableText(theme, ThemeDefaultTextItem.CheckBoxSelectedImage, language);
        }
        public ThemeProperties Properties { get; set; }
        public ThemeButtonType CheckboxType { get; set; }
        public string ImageDisplay { get; set; }
        public string DefaultImageSelector { get; set; }
        public string HoverImageSelector { get; set; }
    }
}
