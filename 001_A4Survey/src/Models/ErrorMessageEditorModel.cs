/*
 * Collects the error message styling and its image path from a theme for one language.
 */
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Themes;
using static A4Survey.Helpers.LookAndFeelHelpers;

namespace A4Survey.Models
{
	public class ErrorMessageEditorModel
	{
        public ErrorMessageEditorModel(ITheme theme, string language)
        {
            ThemeManager manager = new ThemeManager(theme);
            Properties = manager.GetThemeProperties(ThemeElementType.ErrorMessage);
            CountainerProperties = manager.GetThemeProperties(ThemeElementType.ErrorMessageContainer);
            // The background colour comes from the container element, not from the message element
            // held in Properties.
            BackgroundColor = CountainerProperties.GetPropertyValue("background-color", "inherit");
            // Uses manager.CurrentTheme rather than the theme argument, so the image path is
            // resolved from the theme the manager exposes.
            ImageSource = GetTranslatableText(manager.CurrentTheme, ThemeDefaultTextItem.ErrorMessageImage, language);
        }

        public ThemeProperties Properties { get; set; }
        public ThemeProperties CountainerProperties { get; set; }
        public string BackgroundColor { get; set; }
        public string ImageSource { get; set; }
    }
}
