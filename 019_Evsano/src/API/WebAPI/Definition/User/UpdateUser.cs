/*
 * Carries the changes for an existing user. It mirrors the user contract but has no required
 * members, so a request may supply only some fields. Email, Language and TimeZone still pass
 * through their own validation attributes.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Evsano.WebAPI.Attributes;

namespace Evsano.API.WebAPI.Definition.User
{
    [DataContract]
    public class UpdateUser
    {
        /// <summary>
        /// Id is not required here and holds 0 if omitted.
        /// </summary>
        [DataMember()]
        [Description("Id of the user")]
        public int Id { get; set; }

        [DataMember()]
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

        [DataMember()]
        [LanguageValidation()]
        [Description("Language of the user")]
        public string Language { get; set; }

        [DataMember()]
        [TimeZoneValidation()]
        [Description("Timezone of the user")]
        public string TimeZone { get; set; }

        /// <summary>
        /// These three flags are nullable, unlike Active on the user contract, so an omitted flag
        /// stays null and can be told apart from an explicit false.
        /// </summary>
        [DataMember()]
        [Description("Active status of the user")]
        public bool? Active { get; set; }

        [DataMember()]
        [Description("User authenticates in Active Directory")]
        public bool? ADAuthentication { get; set; }

        [DataMember()]
        [Description("Indicates if the user is MarketSight active")]
        public bool? MarketSightActive { get; set; }
    }
}
