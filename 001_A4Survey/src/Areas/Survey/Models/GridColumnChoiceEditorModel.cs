/*
 * Pairs a choice index with the UseS2 flag for a grid column choice editor.
 */
namespace A4Survey.Areas.Survey.Models
{
    public class GridColumnChoiceEditorModel
    {
        public int ChoiceIndex { get; set; }
        public bool UseS2 { get; set; }

        public GridColumnChoiceEditorModel() { }
    }
}
