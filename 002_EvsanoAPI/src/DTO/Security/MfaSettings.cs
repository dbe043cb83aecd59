/*
 * Holds multi-factor authentication settings, checked through data annotations whose error
 * messages and display names come from resource classes.
 */
using Evsano.Resources;
using System.ComponentModel.DataAnnotations;

namespace Evsano.API.DTO.Security
{
    public class MfaSettings
    {
        public bool MfaActive { get; set; }
        /// <summary>
        /// The token lifespan must be between 1 and 60 minutes inclusive; since the property is
        /// nullable, a null value passes the range check.
        /// </summary>
        [Range(minimum:1, maximum:60, ErrorMessageResourceType = typeof(ErrorMessages), ErrorMessageResourceName = nameof(ErrorMessages.RangeValidation))]
        public int? MfaTokenLifespanMinutes { get; set; }
        public bool MfaApplyToAllUserGroups { get; set; }
        public bool MfaEnabled { get; set; }

        [Display(Name= "Outgoing", ResourceType = typeof(Titles))]
        public int? MfaOutgoingMailConfigurationId { get; set; }

        /// <summary>
        /// The sender address must be in email format and no longer than 320 characters.
        /// </summary>
        [Display(Name = "SenderEmailAddress", ResourceType = typeof(Labels))]
        [EmailAddress(ErrorMessageResourceName = "InvalidEmail", ErrorMessageResourceType = typeof(ErrorMessages))]
        [MaxLength(320, ErrorMessageResourceName = "MaxLengthExceeded", ErrorMessageResourceType = typeof(ErrorMessages))]
        public string MfaSenderEmailAddress { get; set; }

        /// <summary>
        /// The sender name is capped at 50 characters; a null name passes the length check.
        /// </summary>
        [Display(Name = "SenderName", ResourceType = typeof(Labels))]
        [MaxLength(50, ErrorMessageResourceName = "MaxLengthExceeded", ErrorMessageResourceType = typeof(ErrorMessages))]
        public string MfaSenderName { get; set; }

    }
}
