using System;
using System.ComponentModel.DataAnnotations;

namespace Torrira.A4Panel.Core.Entities
{
    /// <summary>
    /// Represents a panelist survey activity that occured during a survey.
	/// User name was moved in a new table to reduce the memory footprint because usually most panelists
	/// will have at least one event recorded in this table.
    /// </summary>
    public class ActivityHistory
    {

        #region Attributes specific to this entity

        /// <summary>
        /// History event identifier.
        /// </summary>
        [Required]
        public int Id { get; set; }

        /// <summary>
        /// Date (UTC) when the history event occurred.
        /// </summary>
        [Required]
        [DataType(DataType.DateTime)]
        public DateTime DateTime { get; set; }


        #endregion

        #region Ids

        /// <summary>
        /// Survey identifier.
        /// </summary>
        [Required]
        public int SurveyId { get; set; }

        /// <summary>
        /// Panelist identifier.
        /// </summary>
        [Required]
        public int PanelistId { get; set; }

        /// <summary>
        /// Respondent identifier.
        /// </summary>
        [Required]
        public int RespondentId { get; set; }

        /// <summary>
        /// Optional extension rows: a history entry is expected to have the email or the survey
        /// detail filled, depending on its kind.
        /// </summary>
        public virtual ActivityHistoriesEmailActivityHistory ActivityHistoriesEmailActivityHistory { get; set; }
        public virtual ActivityHistoriesSurveyActivityHistory ActivityHistoriesSurveyActivityHistory { get; set; }
        /// <summary>
        /// Owning panelist, matched through PanelistId.
        /// </summary>
        public virtual Panelist Panelist { get; set; }


        #endregion

    }
}
