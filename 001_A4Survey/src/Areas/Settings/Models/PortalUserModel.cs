using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;
using System.Web.Mvc;
using Evsano.API.Enums;
using Evsano.API.Reporting;
using Evsano.Framework;
using Evsano.Framework.Configuration;
using Evsano.Model.EvsanoDatabase;
using A4Survey.ValidationAttributes;
using Resources;
using Evsano.Utilities;

namespace A4Survey.Areas.Settings.Models
{
    /// <summary>
    /// Portal user model
    /// </summary>
    public class PortalUserModel : IValidatableObject
    {
        /// <summary>
        /// User Id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// UserName
        /// </summary>
        [Required]
        public string UserName { get; set; }

        /// <summary>
        /// First Name
        /// </summary>
        [Required]
        public string FirstName { get; set; }

        /// <summary>
        /// Middle Name
        /// </summary>
        public string MiddleName { get; set; }

        /// <summary>
        /// Last Name
        /// </summary>
        [Required]
        public string LastName { get; set; }

        /// <summary>
        /// Email
        /// </summary>
        [Required]
        [EmailAddress(ErrorMessageResourceType = typeof(ErrorMessages), ErrorMessageResourceName = "InvalidEmail")]
        public string Email { get; set; }
        /// <summary>
        /// Company Id
        /// </summary>
        public int? CompanyId { get; set; }

        /// <summary>
        /// Company Name
        /// </summary>
        public string CompanyName { get; set; }

        /// <summary>
        /// Default Portal Id
        /// </summary>
        public int? DefaultPortalId { get; set; }

        /// <summary>
        /// An extra property that dispatches the dropdowns needed to fill this field
        /// Portal ID dropdown uses this to determine its default value
        /// </summary>
        public string DefaultPortalName { get; set; }



        /// <summary>
        /// Language
        /// </summary>
        [Required]
        public string Language { get; set; }

        /// <summary>
        /// Time Zone
        /// </summary>
        [Required]
        public string TimeZone { get; set; }

        /// <summary>
        /// Active
        /// </summary>
        public bool Active { get; set; }

        /// <summary>
        /// Password
        /// </summary>
        [RequiredWhen("Id", 0)]
        public string Password { get; set; }

        /// <summary>
        /// Password Confirmation
        /// </summary>
        [RequiredWhen("Id", 0)]
        public string PasswordConfirmation { get; set; }

        /// <summary> 
        /// GroupIds
        /// </summary>
        public string GroupIds { get; set; }

        /// <summary>
        /// PortalIds
        /// </summary>
        public string PortalIds { get; set; }

        /// <summary>
        /// HasPIIAccess
        /// </summary>
        public bool HasPIIAccess { get; set; }

        /// <summary>
        /// A4S Reports
        /// </summary>
        public IEnumerable<A4SReportType> A4SRights { get; set; }

        /// <summary>
        /// CCReports
        /// </summary>
        public IEnumerable<CommandCenterReportType> CCRights { get; set; }

        /// <summary>
        /// SupportedUILanguages
        /// </summary>
        public IEnumerable<SelectListItem> SupportedUILanguages { get; set; }

        /// <summary>
        /// SupportedUITimeZones
        /// </summary>
        public IEnumerable<SelectListItem> SupportedUITimeZones { get; set; }


        /// <summary>
        /// Default ctor
        /// </summary>
        public PortalUserModel()
        { }

        /// <summary>
        /// DTO to Model
        /// </summary>        
        /// <param name="userDTO">PortalUserDTO object</param>
        public PortalUserModel(PortalUserDTO userDTO)
        {
            this.Id = userDTO.Id;
            this.UserName = userDTO.UserName;
            this.FirstName = userDTO.FirstName;
            this.MiddleName = userDTO.MiddleName;
            this.LastName = userDTO.LastName;
            this.Email = userDTO.Email;
            this.CompanyId = userDTO.CompanyId;
            this.CompanyName = userDTO.CompanyName;
            this.DefaultPortalId = userDTO.DefaultPortalId;
            this.DefaultPortalName = userDTO.DefaultPortalName;
            this.Language = userDTO.Language;
            this.TimeZone = userDTO.TimeZone;
            this.Active = userDTO.Active;
            // GroupIds, Portals, SurveyRights and ProjectRights must not be null on the dto. An
            // empty list gives an empty string.
            this.GroupIds = string.Join(",", userDTO.GroupIds);
            this.PortalIds = string.Join(",", userDTO.Portals.Select(p => p.Id));
            // Each right name must match an A4SReportType member exactly, because the match is
            // case-sensitive. An unknown name throws when the sequence is read. The Select runs
            // lazily, so that throw happens on enumeration and not during construction.
            this.A4SRights = userDTO.SurveyRights.Select(r => (A4SReportType)Enum.Parse(typeof(A4SReportType), r));
            // ProjectRights is parsed in the same lazy way. A name that is not a
            // CommandCenterReportType member throws when the sequence is enumerated.
            this.CCRights = userDTO.ProjectRights.Select(r => (CommandCenterReportType)Enum.Parse(typeof(CommandCenterReportType), r));
            this.HasPIIAccess = userDTO.HasPIIAccess;
        }

        /// <summary>
        /// This constructor fills only the dropdown sources and is meant for an empty form. All
        /// other fields keep their defaults, and an Id of 0 makes Password required.
        /// </summary>
        public PortalUserModel(IEnumerable<Language> languages, EnumerableRowCollection<DataRow> timeZones)
        {
            this.SetSupportedUILanguages(languages);
            this.SetSupportedUITimeZones(timeZones);
        }

        /// <summary>
        /// SetSupportedUILanguages
        /// </summary>
        /// <param name="languages"></param>
        public void SetSupportedUILanguages(IEnumerable<Language> languages)
        {
            // The display text comes from the resource key "Name_" plus the language code. A
            // missing key gives null text. The query is lazy, so it runs again each time the list
            // is enumerated.
            this.SupportedUILanguages = languages.
                    Select(language => new SelectListItem { Text = Resources.Languages.ResourceManager.GetString("Name_" + language.LanguageCode), Value = language.LanguageCode });
        }

        /// <summary>
        /// SetSupportedUITimeZones
        /// </summary>
        /// <param name="timeZones"></param>
        public void SetSupportedUITimeZones(EnumerableRowCollection<DataRow> timeZones)
        {
            // Each row must have string columns "TimeZoneLabel" and "Id". The Id column becomes
            // the submitted value.
            this.SupportedUITimeZones = timeZones.
                Select(row => new SelectListItem { Text = row.Field<string>("TimeZoneLabel"), Value = row.Field<string>("Id") });
        }


        /// <summary>
        /// Validate user model
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns></returns>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            //password
            if (this.Id == 0 && string.IsNullOrWhiteSpace(this.Password))
            {
                // A new user, with Id 0, must have a password that is not blank. An existing user
                // may leave it blank to keep the current one.
                yield return new ValidationResult(ErrorMessages.RequiredField, new[] { "Password" });
            }

            //password confirmation
            if (!string.IsNullOrWhiteSpace(this.Password) && !this.Password.Equals(this.PasswordConfirmation))
            {
                // The comparison is ordinal and case-sensitive, and the error is attached to the
                // Password field. The check runs only when a password was entered.
                yield return new ValidationResult(ErrorMessages.PasswordConfirmationDoNotMatch, new[] { "Password" });
            }

            //validate username (if email is used as username)
            if (ConfigManager.ApplicationConfig.ApplicationMode.HasFlag(ApplicationMode.EmailRequired)
                && !Evsano.Utilities.Validator.ValidateEmail(this.UserName, false))
            {
                // The email format is enforced on UserName only when the application mode includes
                // the EmailRequired flag.
                yield return new ValidationResult(ErrorMessages.InvalidEmail, new[] { "UserName" });
            }
        }
    }
}
