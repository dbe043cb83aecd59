using Evsano.API.Enums;

namespace Evsano.Model.Panel
{
    /// <summary>
    /// Panelist activity entry specific to email communications.
    /// </summary>
    public class EmailActivityHistory : ActivityHistory
    {
        /// <summary>
        /// Template id associated with this activity item.
        /// </summary>
        public int TemplateId { get; set; }

        /// <summary>
        /// Status of the contact.
        /// </summary>
        public EmailInvitationStatus EmailInvitationStatus { get; set; }

        /// <summary>
        /// Id of the individual email history instance
        /// </summary>
        public int EmailHistoryId { get; set; }

        /// <summary>
        /// Email invitation computed id ((survey id * 32768) + email invitation id)
        /// </summary>
        public int EmailInvitationId { get; set; }
    }
}
