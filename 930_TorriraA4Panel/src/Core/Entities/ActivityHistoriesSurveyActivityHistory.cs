using System;
using System.ComponentModel.DataAnnotations;

namespace Torrira.A4Panel.Core.Entities
{
    /// <summary>
    /// Represents a specialized panelist activity history entry of Torrira Online survey type.
	/// When matching a panel survey activity history entry, complete record: (Id, Index, DispositionCode).
    /// </summary>
    public class ActivityHistoriesSurveyActivityHistory
    {
        #region Ids

        /// <summary>
        /// Panelist activity history identifier.
        /// </summary>
        [Required]
        public int Id { get; set; }

        /// <summary>
        /// Response index in a case where esubject responded multiple times.
        /// </summary>
        [Required]
        public int Index { get; set; }

        /// <summary>
        /// Respondent disposition code at the time the survey was responded.
        /// </summary>
        [Required]
        public byte DispositionCode { get; set; }

        /// <summary>
        /// Navigation back to the shared history row; Id is both this row's key and the link to
        /// ActivityHistory.
        /// </summary>
        public virtual ActivityHistory ActivityHistory { get; set; }


        #endregion

    }
}
