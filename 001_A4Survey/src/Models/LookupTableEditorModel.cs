/*
 * Builds the lookup table editor's styling from a theme, following the grid model's pattern but
 * with lookup table elements. Six property sets are fetched. The table and column header sets are
 * kept as properties. The row, alternate row, highlighted axis and selected axis sets are used
 * only for their background colours.
 */
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Themes;

namespace A4Survey.Models
{
	public class LookupTableEditorModel
	{
        public LookupTableEditorModel(ITheme theme)
        {
            ThemeManager manager = new ThemeManager(theme);
            ThemeProperties rowsProperties = manager.GetThemeProperties(ThemeElementType.LookupTableRow);
            ThemeProperties alternateRowsProperties = manager.GetThemeProperties(ThemeElementType.LookupTableAlternateRow);
            ThemeProperties highlightedProperties = manager.GetThemeProperties(ThemeElementType.LookupTableHighlightedAxis);
            ThemeProperties selectedProperties = manager.GetThemeProperties(ThemeElementType.LookupTableSelectedAxis);
            // Despite its name, this property holds the lookup table column header set.
            GridColumnHeaderProperties = manager.GetThemeProperties(ThemeElementType.LookupTableColumnHeader);
            Properties = manager.GetThemeProperties(ThemeElementType.LookupTable);

            RowColor = rowsProperties.GetPropertyValue("background-color", "inherit");
            AlternateRowColor = alternateRowsProperties.GetPropertyValue("background-color", "inherit");
            HighlightedAxisColor = highlightedProperties.GetPropertyValue("background-color", "inherit");
            SelectedRowColor = selectedProperties.GetPropertyValue("background-color", "inherit");
            ColumnHeaderBackgroundColor = GridColumnHeaderProperties.GetPropertyValue("background-color", "inherit");
            // The header also supplies a gradient colour under "background-gradient-color". Like
            // every colour here, it passes "inherit" as the fallback argument.
            ColumnHeaderBackgroundGradientColor = GridColumnHeaderProperties.GetPropertyValue("background-gradient-color", "inherit");
        }
        public ThemeProperties Properties { get; set; }
        public ThemeProperties GridColumnHeaderProperties { get; set; }

        public string RowColor { get; set; }
        public string AlternateRowColor { get; set; }
        public string HighlightedAxisColor { get; set; }
        public string SelectedRowColor { get; set; }
        public string ColumnHeaderBackgroundColor { get; set; }
        public string ColumnHeaderBackgroundGradientColor { get; set; }
    }
}
