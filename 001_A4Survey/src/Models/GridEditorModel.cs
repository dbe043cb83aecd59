/*
 * Builds the grid editor's styling from a theme. Seven element property sets are fetched from one
 * ThemeManager. The grid, column header and row header sets are kept as properties. The row,
 * alternate row, highlighted axis and selected axis sets are used only to pull out their
 * background colours. Border, size and colour values are then copied out as strings for the
 * editor.
 */
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Themes;

namespace A4Survey.Models
{
	public class GridEditorModel
	{
        public GridEditorModel(ITheme theme)
        {
            ThemeManager manager = new ThemeManager(theme);
            ThemeProperties rowsProperties = manager.GetThemeProperties(ThemeElementType.GridRow);
            ThemeProperties alternateRowsProperties = manager.GetThemeProperties(ThemeElementType.GridAlternateRow);
            ThemeProperties highlightedProperties = manager.GetThemeProperties(ThemeElementType.GridHighlightedAxis);
            ThemeProperties selectedProperties = manager.GetThemeProperties(ThemeElementType.GridSelectedAxis);
            GridColumnHeaderProperties = manager.GetThemeProperties(ThemeElementType.GridColumnHeader);
            GridRowHeaderProperties = manager.GetThemeProperties(ThemeElementType.GridRowHeader);
            Properties = manager.GetThemeProperties(ThemeElementType.Grid);

            BorderCollapse = Properties.GetPropertyValue("border-collapse", "inherit");
            // These calls pass no fallback argument, unlike the colour lookups. The same holds for
            // RowHeight and ColumnHeaderHeight.
            BorderSpacing = Properties.GetPropertyValue("border-spacing");
            BorderRadius = Properties.GetPropertyValue("border-radius");

            RowColor = rowsProperties.GetPropertyValue("background-color", "inherit");
            // The row height is read from the grid element's "height", not from the row element.
            RowHeight = Properties.GetPropertyValue("height");

            AlternateRowColor = alternateRowsProperties.GetPropertyValue("background-color", "inherit");
            HighlightedAxisColor = highlightedProperties.GetPropertyValue("background-color", "inherit");
            // The selected and highlighted colours come from the axis elements, so
            // SelectedRowColor holds the background of the selected axis.
            SelectedRowColor = selectedProperties.GetPropertyValue("background-color", "inherit");
            ColumnHeaderBackgroundColor = GridColumnHeaderProperties.GetPropertyValue("background-color", "inherit");
            RowHeaderBackgroundColor = GridRowHeaderProperties.GetPropertyValue("background-color", "inherit");
            // The first column width is the row header width, and it falls back to "auto" instead
            // of "inherit".
            FirstColumnWidth = GridRowHeaderProperties.GetPropertyValue("width", "auto");
            ColumnHeaderHeight = GridColumnHeaderProperties.GetPropertyValue("height");
        }
        public ThemeProperties Properties { get; set; }
        public ThemeProperties GridColumnHeaderProperties { get; set; }
        public ThemeProperties GridRowHeaderProperties { get; set; }

        public string RowColor { get; set; }
        public string AlternateRowColor { get; set; }
        public string HighlightedAxisColor { get; set; }
        public string SelectedRowColor { get; set; }
        public string ColumnHeaderBackgroundColor { get; set; }
        public string RowHeaderBackgroundColor { get; set; }
        public string BorderCollapse { get; set; }
        public string BorderSpacing { get; set; }
        public string BorderRadius { get; set; }
        public string RowHeight { get; set; }
        public string FirstColumnWidth { get; set; }
        public string ColumnHeaderHeight { get; set; }
    }
}
