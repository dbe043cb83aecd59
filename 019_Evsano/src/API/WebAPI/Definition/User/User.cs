/*
 * Represents a user account: identity, contact and profile fields, language and time zone,
 * activation and directory flags, and links to an external system. Username, Language and TimeZone
 * are required both by the data contract and by validation; every other member may be omitted.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Evsano.WebAPI.Attributes;

namespace Evsano.API.WebAPI.Definition.User
{
    [DataContract]
    public class User
    {
        [DataMember()]
        [Description("Id of the user")]
        public int Id { get; set; }

        /// <summary>
        /// IsRequired makes a data-contract deserializer fail when the member is missing.
        /// [Required] also rejects null, empty or whitespace-only values during validation.
        /// </summary>
        [DataMember(IsRequired = true)]
        [Required]
        [Description("Username of the user")]
        public string Username { get; set; }

        [DataMember()]
        [EmailValidation()]
        [Description("Email of the user")]
        public string Email { get; set; }

        [DataMember()]
        [Description("Password of the user")]
        public string Password { get; set; }

        [DataMember()]
        [Description("Title of the user")]
        public string Title { get; set; }

        [DataMember()]
        [Description("First name of the user")]
        public string FirstName { get; set; }

        [DataMember()]
        [Description("Last name of the user")]
        public string LastName { get; set; }

        [DataMember()]
        [Description("Description of the user")]
        public string Description { get; set; }

        [DataMember(IsRequired = true)]
        [Required]
        [LanguageValidation()]
        [Description("Language of the user")]
        public string Language { get; set; }

        [DataMember(IsRequired = true)]
        [Required]
        [TimeZoneValidation()]
        [Description("Timezone of the user")]
        public string TimeZone { get; set; }

        /// <summary>
        /// A plain bool, so an omitted value reads as false rather than null.
        /// </summary>
        [DataMember()]
        [Description("Active status of the user")]
        public bool Active { get; set; }

        [DataMember()]
        [Description("User authenticates in Active Directory")]
        public bool? ADAuthentication { get; set; }

        /// <summary>
        /// ExternalClient and ExternalUserId appear only on this contract and not on UpdateUser.
        /// ExternalUserId is nullable, so its absence stays null.
        /// </summary>
        [DataMember()]
        [Description("External System Client Name of the user")]
        public string ExternalClient { get; set; }

        [DataMember()]
        [Description("External System Id of the user")]
        public int? ExternalUserId { get; set; }

        [DataMember()]
        [Description("Indicates if the user is MarketSight active")]
        public bool? MarketSightActive { get; set; }
    }
}
