using System.ComponentModel.DataAnnotations;

namespace Torrira.A4Panel.Core.Entities
{
    /// <summary>
    /// Represents a specialized panelist activity history entry of email template type.
	/// When matching a panel email activity history entry, complete record: (Id, EmailHistoryId, EmailInvitationId, EmailInvitationStatus, TemplateId).
    /// </summary>
    public class ActivityHistoriesEmailActivityHistory
    {
        #region Foreign keys

        /// <summary>
        /// Email template identifier.
        /// </summary>
        [Required]
        public int TemplateId { get; set; }

        /// <summary>
        /// Email history identifier.
        /// </summary>
        [Required]
        public int EmailHistoryId { get; set; }

        /// <summary>
        /// Email invitation status.
        /// </summary>
        [Required]
        public byte EmailInvitationStatus { get; set; }

        #endregion

        #region Ids

        /// <summary>
        /// Panelist activity history identifier.
        /// </summary>
        [Required]
        public int Id { get; set; }

        /// <summary>
        /// Email invitation identifier.
        /// </summary>
        [Required]
        public int EmailInvitationId { get; set; }

        /// <summary>
        /// Navigation back to the shared history row with the same Id; this entity extends that row
        /// rather than owning a separate key.
        /// </summary>
        public virtual ActivityHistory ActivityHistory { get; set; }


        #endregion

    }
}
