using System;
using System.ComponentModel.DataAnnotations;

namespace Torrira.A4Panel.Core.Entities
{
    /// <summary>
    /// Represents a modification (update) that has been done on a panelist.
    /// </summary>
    public class PanelistModifLog
    {

        #region Attributes specific to this entity

        /// <summary>
        /// Id.
        /// </summary>
        [Required]
        public long Id { get; set; }

        /// <summary>
        /// Id of Panelist who is updated.
        /// </summary>
        [Required]
        public int PanelistId { get; set; }

        /// <summary>
        /// Name of panelist field that was modified.
        /// </summary>
        [Required(AllowEmptyStrings = true)]
        [MaxLength(255)]
        [StringLength(255)]
        public string FieldName { get; set; }

        /// <summary>
        /// Field value before the change, as text; null when none was set.
        /// </summary>
        public string OldValue { get; set; }

        /// <summary>
        /// Field value after the change, as text; null when the field was cleared.
        /// </summary>
        public string NewValue { get; set; }

        /// <summary>
        /// Date and time (UTC) when the modification occurred
        /// </summary>
        [Required]
        [DataType(DataType.DateTime)]
        public DateTime ModificationDateTime { get; set; }

        /// <summary>
        /// Modified by
        /// </summary>
        public int? ModifiedBy { get; set; }

        /// <summary>
        /// Date when the modification log entry was processed by Web API. This value is updated by Web API. For new modif log entries this value will be always null.
        /// </summary>
        [DataType(DataType.DateTime)]
        public DateTime? ProcessedDateTime { get; set; }

        /// <summary>
        /// Json serialized list of updated surveys.
        /// </summary>
        public string UpdatedSurveys { get; set; }      

        #endregion

    }
}
