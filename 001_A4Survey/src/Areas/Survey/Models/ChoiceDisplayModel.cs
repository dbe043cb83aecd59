/*
 * Holds the display settings for a list of choices: a UseS2 flag, an order string, an optional
 * column count, whether the column count is shown, and whether a divider is added.
 */
namespace A4Survey.Areas.Survey.Models
{
    public class ChoiceDisplayModel
    {
        public ChoiceDisplayModel()
        {
        }

        public ChoiceDisplayModel(bool useS2, string displayOrder, int? numberOfColumns, bool showNumberOfColumns = true, bool addDivider = false)
        {
            UseS2 = useS2;
            DisplayOrder = displayOrder;
            NumberOfColumns = numberOfColumns;
            ShowNumberOfColumns = showNumberOfColumns;
            AddDivider = addDivider;
        }

        public bool UseS2 { get; set; }
        public string DisplayOrder { get; set; }
        public int? NumberOfColumns { get; set; }
        public bool ShowNumberOfColumns { get; set; }
        public bool AddDivider { get; set; }

        public bool DisplayVertical
        {
            get
            {
                // The match is exact and case-sensitive, so any other order string, including
                // null, reads as not vertical.
                return DisplayOrder == "Vertical";
            }
        }
    }
}
