namespace A4Survey.Areas.Panel.Models
{
    /// <summary>
    /// One option of a picklist panel attribute (written from the attribute view model): its value and its label.
    /// </summary>
    public class PickListItem
    {
        public PickListItem()
        {
        }

        public PickListItem(string value, string label)
        {
            Value = value;
            Label = label;
        }

        public string Value { get; set; }
        public string Label { get; set; }
    }
}
