/*
 * Reads the text area styling from a theme. It keeps the property set and its background colour,
 * with "inherit" as the fallback argument.
 */
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Themes;

namespace A4Survey.Models
{
	public class TextareaEditorModel
	{
		public TextareaEditorModel(ITheme theme)
		{
			ThemeManager manager = new ThemeManager(theme);
			Properties = manager.GetThemeProperties(ThemeElementType.TextArea);
			BackgroundColor = Properties.GetPropertyValue("background-color", "inherit");
		}

        public ThemeProperties Properties { get; set; }
        public string BackgroundColor { get; set; }
    }
}
