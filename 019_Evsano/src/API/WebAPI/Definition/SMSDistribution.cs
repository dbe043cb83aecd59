using Evsano.API.WebAPI.Definition;
using Evsano.WebAPI.Attributes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Evsano.API.WebAPI.Definition
{
    /// <summary>
    /// SMS distribution.
    /// </summary>
    [DataContract]
    public class SMSDistribution
    {
        /// <summary>
        /// SMS distribution id.
        /// </summary>
        [DataMember]
        [Description("Id of the SMS distribution")]
        public int Id { get; set; }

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
        /// Name of the SMS distribution.
        /// </summary>
        [DataMember(IsRequired = true)]
        [StringLength(50)]
        [Required]
        [Description("Name of the SMS distribution.")]
        public string Name { get; set; }

        /// <summary>
        /// Description of the SMS distribution.
        /// </summary>
        [DataMember]
        [Description("Description of the SMS distribution.")]
        public string Description { get; set; }

        /// <summary>
        /// Numbers used to send the text message
        /// </summary>
        [DataMember(IsRequired = true)]
        [Required]
        [Description("Comma separated list of numbers used to send out the distribution.")]
        public string FromNumbers { get; set; }

        /// <summary>
        /// Specific Outgoing configurations used to send the text message
        /// </summary>
        [DataMember(IsRequired = false)]
        [Description("List of outgoing sms configuration id used for sending out the distribution.")]
        public IEnumerable<int> SenderOutgoingConfigIds { get; set; }

        /// <summary>
        /// Text message content
        /// </summary>
        [DataMember(IsRequired = true)]
        [Required]
        [Description("The text message content.")]
        public string Message { get; set; }

        /// <summary>
        /// An image url to include with the SMS
        /// </summary>
        [DataMember]
        [Url]
        [Description("An image to include with the SMS. This must be a URL link.")]
        public string Image { get; set; }

        /// <summary>
        /// Schedule to send the invitations.
        /// </summary>
        [DataMember(IsRequired = true)]
        [Required]
        [UpcomingDateValidation]
        [Description("Scheduled date and time that the distribution will be sent out.")]
        public DateTime? DeliveryDate { get; set; }

        /// <summary>
        /// To activate the use of the mobile number exclusion list for the distribution.
        /// </summary>
        [DataMember]
        [Description("Activate the use of the Exclusion List for the distribution.")]
        public bool UseExlusionList { get; set; }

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
        [Description("Schedule of execution of the distribution.")]
        public Schedule Schedule { get; set; }

        /// <summary>
        /// Delivery options
        /// </summary>
        [DataMember]
        [Description("Allow you determine whether all the SMS will be sent at once (default when no value is provided), or whether their dispatch will be staggered according to the Batch Size and Waiting period.")]
        public DeliveryOptions DeliveryOptions { get; set; }

        /// <summary>
        /// Notifying a specified subset of email recipients that an SMS distribution has been sent
        /// </summary>
        [DataMember]
        [Description("Allows you to notify specified recipients once the distribution is sent")]
        public int? EmailNotificationId { get; set; }
    }
}
