/*
 * Carries the input for a points operation on panelists: the panel, filter and table state,
 * message, point amount, one panelist id or a selected set, and the operation and action type.
 * SelectedPanelistsJson exposes the selected ids as one comma-separated string, so the whole set
 * can travel as a single field.
 */
using System;
using System.Linq;

using Evsano.API.Panel;

namespace A4Survey.Areas.Panel.Models
{
    [Serializable]
    public class PanelistPointTransactionModel
    {
        public int PanelId { get; set; }

        public string PanelistFilter { get; set; }

        public string TableParams { get; set; }

        public string Message { get; set; }

        public int Points { get; set; }

        public int PanelistId { get; set; }

        public int[] SelectedPanelists { get; set; }

        /// <summary>
        /// Despite the name, the text is comma-separated integers, not JSON. The getter turns {3,
        /// 7} into "3,7", and a null or empty array into an empty string. The setter parses each
        /// piece with int.Parse, so "3,7" becomes [3, 7], and a null value leaves SelectedPanelists
        /// null.
        /// </summary>
        public string SelectedPanelistsJson
        {
            get
            {
                if (SelectedPanelists == null || SelectedPanelists.Length == 0)
                {
                    return (string.Empty);
                }
                return string.Join(",", SelectedPanelists);

            }
            set
            {
                SelectedPanelists = value?.Split(',').Select(int.Parse).ToArray();
            }

        }

        public PointsOperation Operation { get; set; }

        public ActionOnPanelist ActionType { get; set; }


        /// <summary>
        /// Starts the two text fields as empty strings rather than null.
        /// </summary>
        public PanelistPointTransactionModel()
        {
            PanelistFilter = string.Empty;
            TableParams = string.Empty;
        }
    }
}
