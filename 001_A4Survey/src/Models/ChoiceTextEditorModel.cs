/*
 * Reads the choice text styling and spacing from a theme. Four element property sets are fetched,
 * but only the main choice text set is kept. The hover colour, the indentation and the two spacing
 * values are stored as strings.
 */
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Themes;

namespace A4Survey.Models
{
    public class ChoiceTextEditorModel
    {
        public ChoiceTextEditorModel(ITheme theme)
        {
            ThemeManager manager = new ThemeManager(theme);
            Properties = manager.GetThemeProperties(ThemeElementType.ChoiceText);
            // The hover colour is taken from the choice text hover element.
            ThemeProperties HoverProperties = manager.GetThemeProperties(ThemeElementType.ChoiceTextHover);
            ThemeProperties ChoiceIdentationProperties = manager.GetThemeProperties(ThemeElementType.ChoiceContainer);
            ThemeProperties PaddingBetweenChoicesGroupsProperties = manager.GetThemeProperties(ThemeElementType.ChoiceList);

            HoverColor = HoverProperties.GetPropertyValue("background-color", "inherit");
            // Indentation and the spacing between choices both come from the choice container
            // element and fall back to "10". Spacing between groups comes from the choice list
            // element instead.
            ChoiceIndentation = ChoiceIdentationProperties.GetPropertyValue("margin-left", "10");
            PaddingBetweenChoicesGroups = PaddingBetweenChoicesGroupsProperties.GetPropertyValue("margin-top", "10");
            PaddingBetweenChoices = ChoiceIdentationProperties.GetPropertyValue("margin-top", "10");


        }
        public ThemeProperties Properties { get; set; }
        public string HoverColor { get; set; }
        public string ChoiceIndentation { get; set; }
        public string PaddingBetweenChoices { get; set; }
        public string PaddingBetweenChoicesGroups { get; set; }

    }
}
