using Evsano.API.Enums;
using Evsano.WebAPI.Attributes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;


namespace Evsano.API.WebAPI.Definition
{
    /// <summary>
    /// Email invitation distribution.
    /// </summary>
    [DataContract]
    public class EmailInvitation
    {
        /// <summary>
        /// Email invitation id.
        /// </summary>
        [DataMember]
        [Description("Id of the email invitation")]
        public int Id { get; set; }

        /// <summary>
        /// Distribution id.
        /// </summary>
        [DataMember]
        [Description("ID of the distribution.")]
        public int DistributionId { get; set; }

        /// <summary>
        /// Associated survey id.
        /// </summary>
        [DataMember(IsRequired = true)]
        [Required]
        [Range(1, int.MaxValue)]
        [SurveyExistsValidation]
        [Description("Associated survey Id")]
        public int SurveyId { get; set; }

        /// <summary>
        /// Email invitation from name.
        /// </summary>
        [DataMember]
        [Description("The name of the sender to be displayed in the recipient's mailbox.")]
        public string FromName { get; set; }

        /// <summary>
        /// Name of the email invitation.
        /// </summary>
        [DataMember(IsRequired =true)]
        [StringLength(50)]
        [Required]
        [Description("Name of the email invitation.")]
        public string Name { get; set; }

        /// <summary>
        /// Description of the email invitation.
        /// </summary>
        [DataMember]
        [Description("Description of the email invitation.")]
        public string Description { get; set; }

        /// <summary>
        /// Email invitation from email address.
        /// </summary>
        [DataMember(IsRequired = true)]
        [StringLength(50)]
        [Required]
        [EmailValidation]
        [Description("The Sender Email Address is used to identify the sender of the email. When using Amazon SES The email address must be be verified before it can be used.")]
        public string SenderEmailAddress { get; set; }

        /// <summary>
        /// Recipient email address.
        /// </summary>
        [DataMember]
        [Description("One or more recipient email addresses. In case of more than one, those should be separated by semicolon.")]
        public string RecipientEmailAddresses { get; set; }

        /// <summary>
        /// Schedule to send the invitations.
        /// </summary>
        [DataMember(IsRequired = true)]
        [Required]
        [UpcomingDateValidation]
        [Description("Date and Time that the invitations are to sent.")]
        public DateTime? DeliveryDate { get; set; }

        /// <summary>
        /// To activate the use of the email exclusion list for the distribution.
        /// </summary>
        [DataMember]
        [Description("Activate the use of the Email Exclusion List.")]
        public bool UseExlusionList { get; set; }

        /// <summary>
        /// To use the incoming mail configuration address as the Reply-To address.
        /// </summary>
        [DataMember]
        [Description("Incoming Mail Configuration email address as the Reply-To and all replies to this email address will be forwarded to the email addresses sepecified in \"Sender Email Address\".")]
        public bool AnonymizeAddresses { get; set; }

        /// <summary>
        /// Case filter.
        /// </summary>
        [DataMember]
        [Description("A specified subset of cases that have been imported into the project.")]
        public CaseFilter CaseFilter { get; set; }

        /// <summary>
        /// Schedule.
        /// </summary>
        [DataMember]
        [Description("Schedule of execution of the invitation.")]
        public Schedule Schedule { get; set; }

        /// <summary>
        /// Delivery options
        /// </summary>
        [DataMember]
        [Description("Allow you determine whether all the emails will be sent at once (default when no value is provided), or whether their dispatch will be staggered according to the Batch Size and Waiting period.")]
        public DeliveryOptions DeliveryOptions { get; set; }

        /// <summary>
        /// Template used for the email.
        /// </summary>
        [DataMember(IsRequired = true)]
        [Required]
        [Range(1, int.MaxValue)]
        [EmailTemplateExistsValidation]
        [Description("Default email template Id.")]
        public int TemplateId { get; set; }

        /// <summary>
        /// List of conditional templates
        /// </summary>
        [DataMember]
        [Description("To define multiple templates conditions. The first template for which the respondent match the condition will be used when sending the e-mail.")]
        public List<ConditionalTemplate> ConditionalTemplates { get; set; }

        /// <summary>
        /// Sets the List Unsubscribe and List Unsubscribe-Post email headers
        /// </summary>
        [DataMember]
        [Description("Unsubscribe link in the header.")]
        public bool UseListUnsubscribeHeader { get; set; }
    }
}
