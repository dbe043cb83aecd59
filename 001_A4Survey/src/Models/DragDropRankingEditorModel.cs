/*
 * Collects the drag-and-drop ranking styling from a theme. It keeps the property sets for the
 * draggable item, the list of choices and the answer list, and also copies each one's background
 * colour into its own string property.
 */
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Themes;
using static A4Survey.Helpers.LookAndFeelHelpers;

namespace A4Survey.Models
{
    public class DragDropRankingEditorModel
    {
        public DragDropRankingEditorModel(ITheme theme)
        {
            ThemeManager manager = new ThemeManager(theme);
            DragDropItemProperties = manager.GetThemeProperties(ThemeElementType.DragDropItem);
            ChoiceListProperties = manager.GetThemeProperties(ThemeElementType.DragDropChoiceList);
            AnswerListProperties = manager.GetThemeProperties(ThemeElementType.DragDropAnswerList);

            // Each colour is read from the property set fetched just above it, with "inherit" as
            // the fallback argument. The three strings therefore match the three property sets one
            // to one.
            DragDropItemBackgroundColor = DragDropItemProperties.GetPropertyValue("background-color", "inherit");
            ChoiceListBackgroundColor = ChoiceListProperties.GetPropertyValue("background-color", "inherit");
            AnswerListBackgroundColor = AnswerListProperties.GetPropertyValue("background-color", "inherit");
        }
        public ThemeProperties DragDropItemProperties { get; set; }
        public ThemeProperties ChoiceListProperties { get; set; }
        public ThemeProperties AnswerListProperties { get; set; }
        public string DragDropItemBackgroundColor { get; set; }
        public string ChoiceListBackgroundColor { get; set; }
        public string AnswerListBackgroundColor { get; set; }
    }
}
