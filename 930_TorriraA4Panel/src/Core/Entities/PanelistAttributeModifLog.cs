using System;
using System.ComponentModel.DataAnnotations;

namespace Torrira.A4Panel.Core.Entities
{
    /// <summary>
    /// Represents a modification (update) that has been done on a panelist custom field (panelist attribute).
    /// </summary>
    public class PanelistAttributeModifLog
    {

        #region Attributes specific to this entity

        /// <summary>
        /// Id.
        /// </summary>
        [Required]
        public long Id { get; set; }

        /// <summary>
        /// Id of Panelist whose attribute is updated.
        /// </summary>
        [Required]
        public int PanelistId { get; set; }

        /// <summary>
        /// Id of the attribute that was changed.
        /// </summary>
        [Required]
        public int AttributeId { get; set; }

        /// <summary>
        /// Value before the change, as text; null when none was set.
        /// </summary>
        public string OldValue { get; set; }

        /// <summary>
        /// Value after the change, as text; null when the value was cleared.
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
