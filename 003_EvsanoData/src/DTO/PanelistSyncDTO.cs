using System.Collections.Generic;
using Evsano.Model.Panel;

namespace Evsano.Data.DTO
{
    /// <summary>
    /// Used for panel syncs to Respondents
    /// </summary>
    public class PanelistSyncDTO
    {
        /// <summary>
        /// The updated panelist entry
        /// </summary>
        public Panelist Panelist { get; set; }

        /// <summary>
        /// Panel identifier
        /// </summary>
        public int PanelId { get; set; }
    }

    /// <summary>
    /// Holds the panelist sync report view DTO
    /// </summary>
    public class PanelistSyncReport
    {
        /// <summary>
        /// Both detail maps start empty so callers can add to them without null checks.
        /// </summary>
        public PanelistSyncReport()
        {
            UpdatedRespondents = new PanelistSyncReportDetails();
            NotUpdatedRespondents = new PanelistSyncReportDetails();
        }

        /// <summary>
        /// Set on its own; it is not derived from the UpdatedRespondents count.
        /// </summary>
        public int TotalUpdatedCases { get; set; }

        /// <summary>
        /// Updated respondent IDs
        /// The list contains details for that respondent ID.
        /// </summary>
        public PanelistSyncReportDetails UpdatedRespondents { get; set; }

        /// <summary>
        /// Not updated respondent IDs
        /// The list contains reason why it was not updated for that respondent ID.
        /// </summary>
        public PanelistSyncReportDetails NotUpdatedRespondents { get; set; }
    }

    /// <summary>
    /// The panelist sync report details
    /// Key is the respondent ID
    /// List contains the details associated with that value.
    /// </summary>
    public class PanelistSyncReportDetails : Dictionary<int, List<string>>
    {
    }
}
