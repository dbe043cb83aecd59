using Evsano.WebAPI.Attributes;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Evsano.API.WebAPI.Definition.Panel.Panelist
{
    /// <summary>
    /// Panelist
    /// </summary>
    [DataContract]
    public class Panelist
    {
        /// <summary>
        /// Panelist ID
        /// </summary>
        [DataMember()]
        [Description("Id of the panelist")]
        public int Id { get; set; }

        /// <summary>
        /// Panel ID
        /// </summary>
        [DataMember(IsRequired = true)]
        [Required]
        [Range(1, int.MaxValue)]
        [Description("Panel of the panelist")]
        public int PanelId { get; set; }

        /// <summary>
        /// Username
        /// </summary>
        [DataMember()]
        [Description("Username of the panelist")]
        public string Username { get; set; }

        /// <summary>
        /// Password
        /// </summary>
        [DataMember()]
        [Description("Password of the panelist")]
        public string Password { get; set; }
        /// <summary>
        /// First name
        /// </summary>
        [DataMember()]
        [Description("First name of the panelist")]
        public string FirstName { get; set; }

        /// <summary>
        /// Last name
        /// </summary>
        [DataMember()]
        [Description("Last name of the panelist")]
        public string LastName { get; set; }

        /// <summary>
        /// Email
        /// </summary>
        [DataMember()]
        [EmailValidation()]
        [Description("Email of the panelist")]
        public string Email { get; set; }

        /// <summary>
        /// Phone
        /// </summary>
        [DataMember()]
        [PhoneValidation()]
        [Description("Phone of the panelist")]
        public string Phone { get; set; }

        /// <summary>
        /// Date of birth
        /// </summary>
        [DataMember()]
        [PastDateValidation()]
        [Description("Date of birth of the panelist")]
        public DateTime? DateOfBirth { get; set; }

        /// <summary>
        /// Gender
        /// </summary>
        [DataMember()]
        [Description("Gender of the panelist")]
        public string Gender { get; set; }

        /// <summary>
        /// Active
        /// </summary>
        [DataMember()]
        [Description("Active status of the panelist")]
        public bool? Active { get; set; }

        /// <summary>
        /// Language
        /// </summary>
        [DataMember()]
        [LanguageValidation()]
        [Description("Language of the panelist")]
        public string Language { get; set; }

        /// <summary>
        /// Timezone
        /// </summary>
        [DataMember()]
        [TimeZoneValidation()]
        [Description("Time zone of the panelist")]
        public string TimeZone { get; set; }

        /// <summary>
        /// Last modification date
        /// </summary>
        [DataMember()]
        [Description("Last modification date")]
        public DateTime? LastModification { get; set; }
        
        /// <summary>
        /// Creation date
        /// </summary>
        [DataMember()]
        [Description("Creation date.")]
        public DateTime CreatedOn { get; set; }

        /// <summary>
        /// Confirmation date
        /// </summary>
        [DataMember()]
        [Description("Confirmation date.")]
        public DateTime? ConfirmedOn { get; set; }
    }
}
