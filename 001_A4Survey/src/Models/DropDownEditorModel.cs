/*
 * Reads the drop-down list styling from a theme. It keeps the full property set and its background
 * colour, with "inherit" as the fallback argument.
 */
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Themes;

namespace A4Survey.Models
{
	public class DropDownEditorModel
	{
        public DropDownEditorModel(ITheme theme)
        {
            ThemeManager manager = new ThemeManager(theme);
            Properties = manager.GetThemeProperties(ThemeElementType.DropDown);
            BackgroundColor = Properties.GetPropertyValue("background-color", "inherit");
        }
        public ThemeProperties Properties { get; set; }
        public string BackgroundColor { get; set; }
    }
}
