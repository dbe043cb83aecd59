/*
 * Holds the admin form for one context and its client. The two-argument constructor copies
 * password, lockout, SAML and domain settings from the context DTO. When a client is passed, it
 * also copies that client's integration and password-history fields. Both constructors then build
 * the dropdown lists. Data annotations cover simple required and range checks, and ValidateContext
 * adds the password confirmation check to the ModelState.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Collections.Generic;
using System.Web.Mvc;
using Evsano.API.MultiMode.DTO;
using Evsano.Data;
using Evsano.Model.EvsanoDatabase;
using A4Survey.ValidationAttributes;
using Resx = Resources;
using System.Data;
using Evsano.API.Client.DTO;
using Evsano.Data.Licensing;

namespace A4Survey.Areas.Admin.Models
{
    public class ContextEditorModel
    {
        /// <summary>
        /// Builds only the dropdown lists. Every other value keeps its default, so Id is 0.
        /// </summary>
        public ContextEditorModel() 
        {
            InitializeLists();
        }

        /// <summary>
        /// context is read without a null check, so it must be non-null. client may be null.
        /// </summary>
        public ContextEditorModel(Evsano.API.MultiMode.DTO.ContextDTO context, Evsano.Model.EvsanoDatabase.Client client) 
        {
            this.Id = context.Id;
            this.Name = context.Name;
            this.EnableSAML = context.SAMLEnabled;
            this.PasswordMinLength = context.MinPasswordLength;
            this.PasswordRequiresDigits = context.PwdDigitsAndLetters;
            this.PasswordRequiresUppercase = context.UpperAndLowerCase;
            this.PasswordLifeLength = context.PwdLifeLength;
            this.ChangeOnCreate = context.ChangePwdAfterCreation;
            // AD authentication is not stored on the DTO but inferred from it. A non-blank Domain
            // turns it on, and a null, empty or whitespace Domain leaves it off.
            this.UseADAuthentication = !String.IsNullOrWhiteSpace(context.Domain);
            this.ADDomain = context.Domain;
            this.LockedOutPeriod = context.LockedOutPeriod;
            this.MaxLoginAttempts = context.MaxLoginAttempts;
            // Without a client, ClientId stays 0, the string fields stay null and the
            // password-history numbers stay 0.
            if(client != null)
            {
                this.ClientId = client.Id;
                this.ClientName = client.Name;
                this.SynchronizationDate = client.CommandCenterSynchronizationDate;
                this.DisableRespondentIpPersistence = client.DisableRespondentIpPersistence;
                this.CustomSurveyEngineURL = client.SurveyEngineURL;
                this.MarketSightId = client.MarketSightId;
                this.MarketSightClientId = client.MarketSightClientId;
                this.MarketSightClientSecret = client.MarketSightClientSecret;
                this.MarketSightBaseUrl = client.MarketSightBaseUrl;
                this.EnforcePasswordHistory = client.EnforcePasswordHistory;
                this.MinimumPasswordAge = client.MinimumPasswordAge;
            }
            
            // Language, Currency and TimeZone are not copied from the DTO, so at this point they
            // are still null.
            InitializeLists();
        }

        public int Id { get; set; }

        [Required(AllowEmptyStrings = false)]
        public string Name { get; set; }

        public int ClientId { get; set; }

        public string ClientName { get; set; }

        public bool CreateNewClient { get; set; }

        public DateTime? SynchronizationDate { get; set; }

        /// <summary>
        /// RequiredWhen ties this field to Id being 0. Language and TimeZone below carry the same
        /// condition.
        /// </summary>
        [RequiredWhen("Id", 0)]
        public string AdminEmail { get; set; }

        [RequiredWhen("Id", 0)]
        public string AdminPassword { get; set; } 
        
        [RequiredWhen("Id", 0)]
        public string ConfirmAdminPassword { get; set; }

        [Required(AllowEmptyStrings = false)]
        public string Currency { get; set; }

        public IEnumerable<SelectListItem> Currencies { get; set; }

        [RequiredWhen("Id", 0)]
        public string Language { get; set; }

        public IEnumerable<SelectListItem> Languages { get; set; }

        [RequiredWhen("Id", 0)]
        public string TimeZone { get; set; }

        public IEnumerable<SelectListItem> SupportedUITimeZones { get; set; }

        /// <summary>
        /// Required cannot see an empty value on an int, because an int is never null. The bound
        /// number is what gets checked.
        /// </summary>
        [Required(AllowEmptyStrings = false)]
        public int PasswordMinLength { get; set; }

        public bool PasswordRequiresDigits { get; set; }

        public bool PasswordRequiresUppercase { get; set; }

        /// <summary>
        /// Range accepts 0 through 999 inclusive, so 1000 fails with the RangeValidation resource
        /// message.
        /// </summary>
        [Required(AllowEmptyStrings = false)]
        [Range(0, 999, ErrorMessageResourceName = "RangeValidation", ErrorMessageResourceType = typeof(Resources.ErrorMessages))]
        public int PasswordLifeLength { get; set; }

        /// <summary>
        /// Range accepts 0 through 50 inclusive.
        /// </summary>
        [Required(AllowEmptyStrings = false)]
        [Range(0, 50, ErrorMessageResourceName = "RangeValidation", ErrorMessageResourceType = typeof(Resources.ErrorMessages))]
        public int EnforcePasswordHistory { get; set; }

        /// <summary>
        /// Range accepts 0 through 998 inclusive.
        /// </summary>
        [Required(AllowEmptyStrings = false)]
        [Range(0, 998, ErrorMessageResourceName = "RangeValidation", ErrorMessageResourceType = typeof(Resources.ErrorMessages))]
        public int MinimumPasswordAge { get; set; }

        public bool ChangeOnCreate { get; set; }

        public bool UseADAuthentication { get; set; }

        public string ADDomain { get; set; }

        public bool DisableRespondentIpPersistence { get; set; }

        public string CustomSurveyEngineURL { get; set; }

        public string MarketSightId { get; set; }

        public string MarketSightClientId { get; set; }

        public string MarketSightClientSecret { get; set; }

        public string MarketSightBaseUrl { get; set; }

        public bool EnableSAML { get; set; }

        //Login Options
        public int? MaxLoginAttempts { get; set; }

        public int? LockedOutPeriod { get; set; }

        /// <summary>
        /// Select is deferred. Selected for languages and time zones is therefore evaluated each
        /// time the view enumerates them, against the properties' values at that moment. The
        /// currency array is built at once, from the Currency value at the time of the call.
        /// </summary>
        public void InitializeLists()
        {
            // Display text is looked up as "Name_" plus the language code, so code "en" reads the
            // resource "Name_en".
            this.Languages = DataContext.System.GetSupportedUILanguages().Select(language => new SelectListItem()
            {
                Text = Resources.Languages.ResourceManager.GetString("Name_" + language.LanguageCode),
                Value = language.LanguageCode,
                Selected = this.Language == language.LanguageCode
            });

            // Only these three currency codes are offered. Text and value are the same code.
            this.Currencies = new[]
            {
                new SelectListItem { Text = "CAD", Value = "CAD" , Selected = this.Currency == "CAD" },
                new SelectListItem { Text = "USD", Value = "USD" , Selected = this.Currency == "USD" },
                new SelectListItem { Text = "EUR", Value = "EUR", Selected = this.Currency == "EUR" }
            };

            // Each time-zone row must supply string columns named TimeZoneLabel and Id.
            this.SupportedUITimeZones = DataContext.System.GetTimeZones()
                .AsEnumerable()
                .Select(row => new SelectListItem
                {
                    Text = row.Field<string>("TimeZoneLabel"),
                    Value = row.Field<string>("Id"),
                    Selected = this.TimeZone == row.Field<string>("Id")
                });
        }

        /// <summary>
        /// Rules that cannot be expressed with simple data annotations.
        /// </summary>
        public void ValidateContext(ModelStateDictionary modelState)
        {
            // The check runs only when a password was entered, so an empty AdminPassword skips it.
            // The comparison is ordinal and case-sensitive. The error is keyed to
            // ConfirmAdminPassword so it shows beside that field.
            if (!String.IsNullOrEmpty(this.AdminPassword) && this.AdminPassword != this.ConfirmAdminPassword)
            {
                modelState.AddModelError("ConfirmAdminPassword", Resx.ErrorMessages.PasswordConfirmationDoNotMatch);
            }
        }
    }
}
