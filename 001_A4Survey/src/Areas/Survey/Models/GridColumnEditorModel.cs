/*
 * Pairs a column index with the UseS2 flag for a grid column editor.
 */
namespace A4Survey.Areas.Survey.Models
{
    public class GridColumnEditorModel
    {
        public int ColumnIndex { get; set; }
        public bool UseS2 { get; set; }

        public GridColumnEditorModel() { }
    }
}
