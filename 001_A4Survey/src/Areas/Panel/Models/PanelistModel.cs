/*
 * Carries one panelist between the panel screens and the API types. One constructor builds a blank
 * form from attribute definitions. The other copies a PanelistDTO and resolves its time zone,
 * language label, groups and per-attribute values. The model validates itself through
 * IValidatableObject alongside the RequiredPanelField attributes on single properties. It can
 * replace its personal fields with Labels.SecurePlaceholder when the viewer may not see them.
 * Groups travel as a comma-separated string through GroupsJson, and attributes can be flattened
 * into an id-to-value dictionary.
 */
using Evsano.API.Panel;
using Evsano.API.Security;
using Evsano.Framework.Configuration;
using Evsano.Utilities;
using A4Survey.Helpers;
using A4Survey.ValidationAttributes;
using Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web;

namespace A4Survey.Areas.Panel.Models
{
    public class PanelistModel : IValidatableObject, IObfuscatable
    {

        #region Constructors
        public PanelistModel() { }

        /// <summary>
        /// Builds the blank form. Each attribute definition is wrapped without a panelist value,
        /// and every other field keeps its default.
        /// </summary>
        public PanelistModel(PanelAttributeDTO[] attributes, PanelRequiredFields requiredFields)
        {
            Attributes = attributes.Select(attr => new PanelistAttributeModel(attr)).ToList();

            RequiredFields = requiredFields;
        }

        public PanelistModel(PanelistDTO panelist, PanelAttributeDTO[] attributes, IEnumerable<PanelistAttributeDTO> panelistAttribute, PanelRequiredFields requiredFields, IEnumerable<PanelGroupDTO> panelGroup)
        {

            Id = panelist.Id;
            // Version is not taken from the DTO; it always starts at 0 here.
            Version = 0;
            IsAnonymized = panelist.IsAnonymized;
            Username = panelist.UserName;
            Password = panelist.Password;
            // HasPassword records that a stored password exists, which lets Validate accept an
            // empty Password field when editing.
            HasPassword = !string.IsNullOrEmpty(panelist.Password);
            PasswordHash = panelist.PasswordHash;
            Gender = panelist.Gender;
            // Only PanelistStatus.Active maps to true; every other status gives false.
            IsActive = panelist.Status == PanelistStatus.Active;

            FirstName = panelist.FirstName;
            LastName = panelist.LastName;
            Email = panelist.Email;
            Phone = panelist.Phone;
            Language = panelist.Language;
            TimeZone = panelist.TimeZone;
            if (!string.IsNullOrEmpty(TimeZone))
            {
                string sTimeZoneID = string.Empty;
                int iTimeZoneID;
                // A TimeZone that parses to a positive integer is looked up in TimeZoneMapping. On
                // a hit, the mapped id replaces it. On a miss, TryGetValue leaves sTimeZoneID
                // null, so the check below keeps the original string. Values such as "0", "-3" or
                // a non-numeric id skip the lookup and stay unchanged.
                if ((int.TryParse(TimeZone, out iTimeZoneID)) && (iTimeZoneID > 0))
                {
                    TimeZoneInfoHelper.TimeZoneMapping.TryGetValue(iTimeZoneID, out sTimeZoneID);
                }

                if (!string.IsNullOrEmpty(sTimeZoneID))
                {
                    TimeZone = sTimeZoneID;
                }

                // The display text is the DisplayName of the system time zone whose Id equals
                // TimeZone exactly, or null when none matches.
                TimeZoneDisplayText = TimeZoneInfo.GetSystemTimeZones().FirstOrDefault(x => x.Id == TimeZone)?.DisplayName;
            }
            else
            {
                // Empty strings become null, so both kinds of blank look the same to later code.
                TimeZone = null;
            }

            if (!string.IsNullOrEmpty(Language))
            {
                LanguageDisplayText = LanguageHelpers.GetLanguageLabel(Language);
            }
            DateOfBirth = panelist.DateOfBirth;
            Groups = panelGroup.Select(group => group.Id).ToList();
            // Groups keeps the ids, and GroupsNames joins the names in panelGroup order. For
            // example, groups named A and B give "A,B".
            GroupsNames = string.Join(",", panelGroup.Select(group => group.Name).ToList());
            // There is one model per definition in attributes. Each is paired with the first
            // panelist value whose AttributeDefinitionId matches, or the default when the panelist
            // has none. Panelist values with no matching definition are dropped.
            Attributes = attributes.Select(attr =>
            {
                var panelistAttr = panelistAttribute.FirstOrDefault(att => att.AttributeDefinitionId == attr.Id);
                return new PanelistAttributeModel(attr, panelistAttr);
            }).ToList();

            RequiredFields = requiredFields;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Only the four contact fields and the attributes flagged IsAnonymizable are replaced.
        /// Username, DateOfBirth, groups and other attributes keep their values.
        /// </summary>
        public void ReplacePersonalDataWithPlaceholder()
        {
            string placeholder = Labels.SecurePlaceholder;
            FirstName = placeholder;
            LastName = placeholder;
            Phone = placeholder;
            Email = placeholder;
            // Replace the personal data in the attributes too.
            foreach (var attribute in Attributes.Where(a => a.IsAnonymizable))
            {
                attribute.Value = placeholder;
                attribute.IsRequired = false; // To prevent validation to fail on isRequired.
            }
        }
        /// <summary>
        /// This is true only when all four contact fields equal the placeholder; attribute values
        /// are not examined.
        /// </summary>
        public bool IsPersonalInformationObfuscated
        {
            get
            {
                string placeholder = Labels.SecurePlaceholder;
                return
                    string.Equals(FirstName, placeholder) &&
                    string.Equals(LastName, placeholder) &&
                    string.Equals(Phone, placeholder) &&
                    string.Equals(Email, placeholder);
            }
        }

        /// <summary>
        /// Passing true clears HasAccessToPersonalData and replaces the data. Passing false only
        /// sets the flag and does not bring back values already replaced.
        /// </summary>
        public void SetObfuscationOnPersonalInformation(bool hidePersonalInformation)
        {
            if (hidePersonalInformation)
            {
                HasAccessToPersonalData = false;
                ReplacePersonalDataWithPlaceholder();
            }
            else
            {
                HasAccessToPersonalData = true;
            }
        }
        #endregion

        #region Public Properties
        public int Id { get; set; }

        public int Version { get; set; }
        public string GroupsNames { get; set; }
        public string Phone { get; set; }
        public bool IsAnonymized { get; set; }
        public bool IsActive { get; set; }
        public bool HasPassword { get; set; }
        public bool HasAccessToPersonalData { get; set; }

        public PanelRequiredFields RequiredFields { get; set; }
        public List<int> Groups { get; set; }
        public List<PanelistAttributeModel> Attributes { get; set; }

        [RequiredPanelField(PanelRequiredFields.UserName)]
        public string Username { get; set; }

        [RequiredPanelField(PanelRequiredFields.Password)]
        public string Password { get; set; }
        public byte[] PasswordHash { get; set; }

        public string PasswordConfirmation { get; set; }

        [RequiredPanelField(PanelRequiredFields.Gender)]
        public Gender Gender { get; set; }

        [RequiredPanelField(PanelRequiredFields.FirstName)]
        public string FirstName { get; set; }

        [RequiredPanelField(PanelRequiredFields.LastName)]
        public string LastName { get; set; }

        [RequiredPanelField(PanelRequiredFields.Email)]
        public string Email { get; set; }

        [RequiredPanelField(PanelRequiredFields.Language)]
        public string Language { get; set; }
        public string LanguageDisplayText { get; set; }

        [RequiredPanelField(PanelRequiredFields.TimeZone)]
        public string TimeZone { get; set; }
        public string TimeZoneDisplayText { get; set; }

        [RequiredPanelField(PanelRequiredFields.DateOfBirth)]
        public DateTime? DateOfBirth { get; set; }

        /// <summary>
        /// Gets a value indicating if force attribute date format to yyyymmdd
        /// </summary>
        /// <value>
        ///   <c>true</c> if to force attribute date format to yyyymmdd ; otherwise, <c>false</c>.
        /// </value>
        public bool ForceAttributeDateFormatToyymmdd
        {
            get
            {
                // The setting is read from application configuration on every access, with false
                // supplied as the fallback.
                return ConfigManager.ApplicationConfig.GetBoolean("ForcePanelAttributeDateFormatToyymmdd", false);
            }
        }
        public virtual string GroupsJson
        {
            // Ids are joined with commas, for example [3, 7] gives "3,7". A null or empty list
            // gives an empty string.
            get { return ((Groups == null || Groups.Count <= 0) ? string.Empty : string.Join(",", Groups)); }
            set
            {
                // The setter splits on commas and parses each part with int.Parse, so "3,7"
                // becomes [3, 7]; a null value gives an empty list.
                Groups = value == null ? new List<int>() : value.Split(',').Select(g => int.Parse(g)).ToList();
            }
        }
        /// <summary>
        /// Null Attributes give an empty dictionary. Otherwise each AttributeDefinitionId maps to
        /// its Value, and two attributes sharing an id make ToDictionary throw.
        /// </summary>
        public Dictionary<int, string> GetAttributesAsDictionnary()
        {
            if (Attributes == null)
            {
                return new Dictionary<int, string>();
            }
            else
            {
                return Attributes.ToDictionary(attr => attr.AttributeDefinitionId, attr => attr.Value);
            }
        }
        #endregion

        #region Validation
        /// <summary>
        /// Adds checks that depend on more than one value. Password counts as present when a stored
        /// one exists. Gender, a non-nullable enum, uses NotSpecified as its empty value. Both
        /// checks run only when their flag is set in RequiredFields.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            if (RequiredFields.HasFlag(PanelRequiredFields.Password) && !HasPassword && string.IsNullOrEmpty(Password))
            {
                yield return new ValidationResult(ErrorMessages.FieldIsRequired, new string[] { "Password" });
            }

            if (RequiredFields.HasFlag(PanelRequiredFields.Gender) && Gender == Gender.NotSpecified)
            {
                yield return new ValidationResult(ErrorMessages.FieldIsRequired, new string[] { "Gender" });
            }

            // Email and Phone are checked only when non-empty. Phone is checked only when Email
            // was blank or valid, so one call reports at most one of these two format errors.
            if (!string.IsNullOrEmpty(Email) && !Evsano.Utilities.Validator.ValidateEmail(Email, false))
            {
                yield return new ValidationResult(ErrorMessages.InvalidEmail, new string[] { "Email" });
            }
            else if (!string.IsNullOrEmpty(Phone) && !Evsano.Utilities.Validator.ValidatePhone(Phone))
            {
                yield return new ValidationResult(ErrorMessages.InvalidPhone, new string[] { "Phone" });
            }
        }
        #endregion

    }
}
