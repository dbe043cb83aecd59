/*
 * Reads the edit box styling from a theme. It keeps the property set, its background colour with
 * "inherit" as the fallback, and its border radius, which is requested without a fallback
 * argument.
 */
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Themes;

namespace A4Survey.Models
{
	public class TextboxEditorModel
	{
        public TextboxEditorModel(ITheme theme)
        {
            ThemeManager manager = new ThemeManager(theme);
            Properties = manager.GetThemeProperties(ThemeElementType.EditBox);
            BackgroundColor = Properties.GetPropertyValue("background-color", "inherit");
            BorderRadius = Properties.GetPropertyValue("border-radius");
        }
        public ThemeProperties Properties { get; set; }
        public string BackgroundColor { get; set; }
        public string BorderRadius { get; set; }
    }
}
