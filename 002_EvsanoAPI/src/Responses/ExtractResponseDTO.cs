using System;
using Evsano.API.Enums;
using Evsano.API.Security;
using Resources;

namespace Evsano.API.Responses
{
    /// <summary>
    /// Represent a extract question response
    /// </summary>
    public class ExtractResponseDTO : IObfuscatable
    {
        /// <summary>
        /// Extract identifier
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Email invitation
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Email status distribution
        /// </summary>
        public EmailInvitationStatus EmailStatus { get; set; }

        /// <summary>
        /// Phone number for phone survey
        /// </summary>
        public string Phone { get; set; }

        /// <summary>
        /// Phone message status distribution
        /// </summary>
        public SMSMessageStatus PhoneStatus { get; set; }

        /// <summary>
        /// Pin
        /// </summary>
        public string Pin { get; set; }

        /// <summary>
        /// Language
        /// </summary>
        public string Language { get; set; }

        /// <summary>
        /// Result from the survey
        /// </summary>
        public DispositionCode Disposition { get; set; }

        /// <summary>
        /// Last interview activity
        /// </summary>
        public DateTime? LastActivity { get; set; }

        /// <summary>
        /// Variable name value position 0
        /// </summary>
        public string Variable { get; set; }

        /// <summary>
        /// Variable row value
        /// </summary>
        public int Matrix { get; set; }

        /// <summary>
        /// Variable mention value
        /// </summary>
        public int Mention { get; set; }

        /// <summary>
        /// Variable value
        /// </summary>
        public string Answer { get; set; }

        /// <summary>
        /// Variable open end
        /// </summary>
        public string OpenEnd { get; set; }

        /// <summary>
        /// Access expiration date
        /// </summary>
        public DateTime? AccessExpirationDate { get; set; }

        /// <summary>
        /// <see cref="IObfuscatable.ReplacePersonalDataWithPlaceholder"/>
        /// </summary>
        public void ReplacePersonalDataWithPlaceholder()
        {
            // Only Email and Phone are masked; Answer, OpenEnd, Pin and Variable are left
            // unchanged.
            IsPersonalInformationObfuscated = true;
            this.Email = Labels.SecurePlaceholder;
            Phone = Labels.SecurePlaceholder;
        }

        /// <summary>
        /// <see cref="IObfuscatable.IsPersonalInformationObfuscated"/>
        /// </summary>
        public bool IsPersonalInformationObfuscated { get; private set; }
    }

}
