/*
 * Collects the theme styling for the card sort editor. One ThemeManager reads the properties of
 * the card sort choice area and of a single card, and the background colour of each is pulled out
 * for direct use.
 */
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Themes;
using static A4Survey.Helpers.LookAndFeelHelpers;

namespace A4Survey.Models
{
    public class CardSortEditorModel
    {
        public CardSortEditorModel(ITheme theme)
        {
            ThemeManager manager = new ThemeManager(theme);
            CardSortChoiceProperties = manager.GetThemeProperties(ThemeElementType.CardSort);
            CardSortCardProperties = manager.GetThemeProperties(ThemeElementType.Card);

            // Both colour lookups pass "inherit" as the fallback argument.
            ChoiceBackgroundColor = CardSortChoiceProperties.GetPropertyValue("background-color", "inherit");
            CardBackgroundColor = CardSortCardProperties.GetPropertyValue("background-color", "inherit");
        }
        public ThemeProperties CardSortChoiceProperties { get; set; }
        public ThemeProperties CardSortCardProperties { get; set; }
        public string ChoiceBackgroundColor { get; set; }
        public string CardBackgroundColor { get; set; }
    }
}
