using System;

namespace Evsano.Model.Panel
{
    /// <summary>
    /// Contains all information about an email being send for a survey.
    /// </summary>
    public class EmailInvitation
    {
        /// <summary>
        /// The identifier of the email invitation. Computed as SurveyId * DBTableKeyUpperLimit + EmailInvitationId.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Survey identifier that email is associated with.
        /// </summary>
        public int SurveyId { get; set; }

        /// <summary>
        /// Descriptive name of the email send.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Template used to generate the email.
        /// </summary>
        public int? TemplateId { get; set; }

        /// <summary>
        /// Descriptive name of the email template.
        /// </summary>
        public string TemplateName { get; set; }

        /// <summary>
        /// Optional scheduled datetime of the email.
        /// </summary>
        public DateTime? SendDateTime { get; set; }

        /// <summary>
        /// Status of the invitation
        /// </summary>
        public string Status { get; set; }
    }
}
