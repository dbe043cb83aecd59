/*
 * Holds the serializable state of a panelist filter view: the filter content text, which starts
 * empty, two permission flags, the panel id, the action to apply and the chosen panelist ids,
 * which can also be read and written as one comma-separated string.
 */
using Evsano.API.Panel;
using System;
using System.Linq;

namespace A4Survey.Areas.Panel.Models
{
    [Serializable()]
    public class FilterContentModel
    {
        public FilterContentModel()
        {
            Content = string.Empty;
        }

        public string Content { get; set; }
        public bool CanModifyPointsTransactions { get; set; }
        public bool CanViewExportPanelist { get; set; }
        public int PanelId { get; set; }
        public int[] SelectedPanelists { get; set; }
        /// <summary>
        /// Ids {3, 7} read as "3,7", and an empty string when there are none; setting splits on
        /// commas and parses each part, and a null value sets a null array.
        /// </summary>
        public string SelectedPanelistsJson
        {
            get
            {
                return SelectedPanelists == null || SelectedPanelists.Length == 0 ? string.Empty : string.Join(",", SelectedPanelists);
            }
            set
            {
                SelectedPanelists = value?.Split(',').Select(int.Parse).ToArray();
            }
        }
        public ActionOnPanelist ActionType { get; set; }
    }
}
