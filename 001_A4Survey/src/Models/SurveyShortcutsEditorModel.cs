/*
 * Reads the survey shortcuts styling from a theme. It keeps the full property set and its
 * background colour, with "inherit" as the fallback argument.
 */
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Themes;

namespace A4Survey.Models
{
	public class SurveyShortcutsEditorModel
	{
		public SurveyShortcutsEditorModel(ITheme theme)
		{
			ThemeManager manager = new ThemeManager(theme);
			Properties = manager.GetThemeProperties(ThemeElementType.SurveyShortcuts);
			BackgroundColor = Properties.GetPropertyValue("background-color", "inherit");

		}

        public ThemeProperties Properties { get; set; }
        public string BackgroundColor { get; set; }

	}
}
