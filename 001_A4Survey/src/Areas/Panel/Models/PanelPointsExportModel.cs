/*
 * Holds serializable state for exporting panel points: the panelist filter and table parameter
 * strings, which start empty, the action to apply and the selected panelist ids.
 */
using Evsano.API.Panel;
using System;
using System.Linq;

namespace A4Survey.Areas.Panel.Models
{
    [Serializable()]
    public class PanelPointsExportModel
    {
        public PanelPointsExportModel()
        {
            PanelistFilter = string.Empty;
            TableParams = string.Empty;
        }
        public string PanelistFilter { get; set; }
        public string TableParams { get; set; }
        public int[] SelectedPanelists { get; set; }
        /// <summary>
        /// Comma-separated view of SelectedPanelists: {12, 40} reads as "12,40", and a null value
        /// written here sets a null array.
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
