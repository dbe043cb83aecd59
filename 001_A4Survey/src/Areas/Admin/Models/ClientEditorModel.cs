/*
 * Backs the admin form that creates or edits a client, together with its administrator account and
 * SAML settings. The parameterless constructor builds the dropdown lists and sets the default
 * retention. The client constructor chains to it, copies the stored client fields, reads the
 * administrator user and SAML flag through DataContext, and then rebuilds the SAML lists from the
 * supplied config. The SAML config must not be null there. Validate runs alongside the attribute
 * checks and reports an admin password that does not match its confirmation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Evsano.API;
using Evsano.API.Client.DTO;
using Evsano.API.Enums;
using Evsano.Data;
using Evsano.Framework;
using Evsano.Model.EvsanoDatabase;
using Evsano.Model.ClientDatabase;
using Resources;

namespace A4Survey.Areas.Admin.Models
{
    public class ClientEditorModel : IValidatableObject
    {
        /// <summary>
        /// Used when no client is loaded; the client constructor overwrites it with the stored
        /// value.
        /// </summary>
        public static readonly int DefaultRetentionPeriod = 5;

        public ClientEditorModel()
        {
            // Runs before the client constructor copies Language, Currency and TimeZone, which
            // matters only for lists whose Selected flags are computed immediately.
            InitializeLists();
            RecycleBinRetentionInDays = DefaultRetentionPeriod;
        }

        /// <summary>
        /// With a null client, only SAMLConfig and the SAML lists are set, and Id stays 0.
        /// </summary>
        public ClientEditorModel(Client client, ClientSamlConfigDTO saml) : this()
        {
            if (client != null)
            {
                Id = client.Id;
                Name = client.Name;
                Currency = client.Currency;
                PasswordPolicy = client.HasPasswordPolicies;
                PasswordMinLength = client.PasswordMinimumLength;
                PasswordRequiresDigits = client.PasswordMustContainDigitsNLetters;
                PasswordRequiresUppercase = client.PasswordMustContainUpperNLowerCase;
                DisableRespondentIpPersistence = client.DisableRespondentIpPersistence;
                CustomSurveyEngineURL = client.SurveyEngineURL;
                ApplicationMode = (ApplicationMode)client.ApplicationMode;
                MarketSightId = client.MarketSightId;
                MarketSightClientId = client.MarketSightClientId;
                MarketSightClientSecret = client.MarketSightClientSecret;
                MarketSightBaseUrl = client.MarketSightBaseUrl;
                // This flag comes from a separate config lookup, not from the saml argument.
                SAMLEnabled = DataContext.Config.IsClientSaml(client.Id);
                User administratorUser = DataContext.System.GetAdministratorUser(client.Id);
                RecycleBinRetentionInDays = client.RecycleBinRetentionInDays;
                // Without an administrator user, AdminEmail, Language and TimeZone stay null, and
                // their Required attributes fail on submit.
                if (administratorUser != null)
                {
                    AdminEmail = administratorUser.Email;
                    Language = administratorUser.Language;
                    TimeZone = administratorUser.TimeZoneName;
                }
            }
            // Must be set before InitializeSamlLists, which reads it and throws if it is null.
            SAMLConfig = saml;

            InitializeSamlLists();
        }

        /// <summary>
        /// 0 is the value named in the RequiredWhen attributes on the two admin password fields.
        /// </summary>
        public int Id { get; set; }

        [Required]
        public string Name { get; set; }

        [Required, EmailAddress]
        public string AdminEmail { get; set; }

        [ValidationAttributes.RequiredWhen("Id", 0)]
        public string AdminPassword { get; set; }

        [ValidationAttributes.RequiredWhen("Id", 0)]
        public string ConfirmAdminPassword { get; set; }

        [Required]
        public string Currency { get; set; }

        public IEnumerable<SelectListItem> Currencies { get; set; }

        [Required]
        public string Language { get; set; }

        public IEnumerable<SelectListItem> Languages { get; set; }

        [Required]
        public string TimeZone { get; set; }

        public IEnumerable<SelectListItem> SupportedUITimeZones { get; set; }

        /// <summary>
        /// Zero is within the allowed range, and the upper bound is 9999 days.
        /// </summary>
        [Required, Range(0, 9999)]
        public int RecycleBinRetentionInDays { get; set; }

        public bool PasswordPolicy { get; set; }

        public int PasswordMinLength { get; set; }

        public bool PasswordRequiresDigits { get; set; }

        public bool PasswordRequiresUppercase { get; set; }

        public bool DisableRespondentIpPersistence { get; set; }

        public string CustomSurveyEngineURL { get; set; }

        public ApplicationMode ApplicationMode { get; set; }

        /// <summary>
        /// Neither this flag nor the next one is loaded by the client constructor, so both start as
        /// false.
        /// </summary>
        public bool EnableSalesforceIntegration { get; set; }

        public bool EnableTorriraIntelligence { get; set; }

        public string MarketSightId { get; set; }
        public string MarketSightClientId { get; set; }
        public string MarketSightClientSecret { get; set; }
        public string MarketSightBaseUrl { get; set; }

        public bool SAMLEnabled { get; set; }

        /// <summary>
        /// Its HttpBinding, SigningBehavior and SigningAlgorithm values pick the selected entries
        /// in the SAML dropdowns.
        /// </summary>
        public ClientSamlConfigDTO SAMLConfig { get; set; }

        public IEnumerable<SelectListItem> SamlHttpBindings { get; set; }

        public IEnumerable<SelectListItem> SamlSigningBehaviors { get; set; }

        public IEnumerable<SelectListItem> SamlSigningAlgorithms { get; set; }

        /// <summary>
        /// Filled by model binding from the form's file upload, alongside the password in the next
        /// property.
        /// </summary>
        public HttpPostedFileBase X509ValidationCertificateFile { get; set; }

        public string X509ValidationCertificatePassword { get; set; }

        public void InitializeLists()
        {
            // Select is deferred, so Selected compares against Language each time the list is
            // enumerated. A Language set after construction is therefore still marked, while the
            // language query itself runs here.
            Languages = DataContext.System.GetSupportedUILanguages().Select(language => new SelectListItem { Text = Resources.Languages.ResourceManager.GetString("Name_" + language.LanguageCode), Value = language.LanguageCode, Selected = Language == language.LanguageCode });
            // Three fixed currency codes. This array is evaluated immediately, so Selected
            // reflects Currency at construction time, which is still null for a new model.
            Currencies = new[] { new SelectListItem { Text = "CAD", Value = "CAD", Selected = Currency == "CAD" }, new SelectListItem { Text = "USD", Value = "USD", Selected = Currency == "USD" }, new SelectListItem { Text = "EUR", Value = "EUR", Selected = Currency == "EUR" } };
            // Each timetable row gives a label and an Id. As with Languages, the projection is
            // deferred, so Selected uses the TimeZone value at enumeration time.
            SupportedUITimeZones = DataContext.System.GetTimeZones().AsEnumerable().Select(row => new SelectListItem { Text = row.Field<string>("TimeZoneLabel"), Value = row.Field<string>("Id"), Selected = TimeZone == row.Field<string>("Id") });
            // These three SAML lists carry no selection, and InitializeSamlLists replaces them
            // once a config is known.
            SamlHttpBindings = new[] { new SelectListItem { Text = "Not Set", Value = Evsano.API.Enums.Settings.SamlHttpBinding.NotSet.ToValueString() }, new SelectListItem { Text = "Http Redirect", Value = Evsano.API.Enums.Settings.SamlHttpBinding.HttpRedirect.ToValueString() }, new SelectListItem { Text = "Http Post", Value = Evsano.API.Enums.Settings.SamlHttpBinding.HttpPost.ToValueString() } };
            SamlSigningBehaviors = new[] { new SelectListItem { Text = "Not Set", Value = Evsano.API.Enums.Settings.SamlSigningBehavior.NotSet.ToValueString() }, new SelectListItem { Text = "If IdP Wants", Value = Evsano.API.Enums.Settings.SamlSigningBehavior.IfIdpWants.ToValueString() }, new SelectListItem { Text = "Always", Value = Evsano.API.Enums.Settings.SamlSigningBehavior.Always.ToValueString() }, new SelectListItem { Text = "Never", Value = Evsano.API.Enums.Settings.SamlSigningBehavior.Never.ToValueString() } };
            SamlSigningAlgorithms = new[] { new SelectListItem { Text = "Not Set", Value = Evsano.API.Enums.Settings.SamlSigningAlgorithm.NotSet.ToValueString() }, new SelectListItem { Text = "RSA SHA 256", Value = Evsano.API.Enums.Settings.SamlSigningAlgorithm.RsaSha256.ToValueString() }, new SelectListItem { Text = "RSA SHA 384", Value = Evsano.API.Enums.Settings.SamlSigningAlgorithm.RsaSha384.ToValueString() }, new SelectListItem { Text = "RSA SHA 512", Value = Evsano.API.Enums.Settings.SamlSigningAlgorithm.RsaSha512.ToValueString() }, new SelectListItem { Text = "RSA SHA 1(Not Recommended)", Value = Evsano.API.Enums.Settings.SamlSigningAlgorithm.RsaSha1.ToValueString() } };
        }

        /// <summary>
        /// Rebuilds the SAML dropdowns so that the entry matching SAMLConfig is marked Selected.
        /// </summary>
        public void InitializeSamlLists()
        {
            // Fails fast here rather than with a null dereference in the selections below.
            if (SAMLConfig == null) throw new System.ArgumentNullException("SAMLConfig");

            // The "Not Set" entry is never marked Selected, so a NotSet value leaves no entry
            // chosen.
            SamlHttpBindings = new[] { new SelectListItem { Text = "Not Set", Value = Evsano.API.Enums.Settings.SamlHttpBinding.NotSet.ToValueString() }, new SelectListItem { Text = "Http Redirect", Value = Evsano.API.Enums.Settings.SamlHttpBinding.HttpRedirect.ToValueString(), Selected = SAMLConfig.HttpBinding == Evsano.API.Enums.Settings.SamlHttpBinding.HttpRedirect }, new SelectListItem { Text = "Http Post", Value = Evsano.API.Enums.Settings.SamlHttpBinding.HttpPost.ToValueString(), Selected = SAMLConfig.HttpBinding == Evsano.API.Enums.Settings.SamlHttpBinding.HttpPost } };
            SamlSigningBehaviors = new[] { new SelectListItem { Text = "Not Set", Value = Evsano.API.Enums.Settings.SamlSigningBehavior.NotSet.ToValueString() }, new SelectListItem { Text = "If IdP Wants", Value = Evsano.API.Enums.Settings.SamlSigningBehavior.IfIdpWants.ToValueString(), Selected = SAMLConfig.SigningBehavior == Evsano.API.Enums.Settings.SamlSigningBehavior.IfIdpWants }, new SelectListItem { Text = "Always", Value = Evsano.API.Enums.Settings.SamlSigningBehavior.Always.ToValueString(), Selected = SAMLConfig.SigningBehavior == Evsano.API.Enums.Settings.SamlSigningBehavior.Always }, new SelectListItem { Text = "Never", Value = Evsano.API.Enums.Settings.SamlSigningBehavior.Never.ToValueString(), Selected = SAMLConfig.SigningBehavior == Evsano.API.Enums.Settings.SamlSigningBehavior.Never } };
            SamlSigningAlgorithms = new[] { new SelectListItem { Text = "Not Set", Value = Evsano.API.Enums.Settings.SamlSigningAlgorithm.NotSet.ToValueString() }, new SelectListItem { Text = "RSA SHA 256", Value = Evsano.API.Enums.Settings.SamlSigningAlgorithm.RsaSha256.ToValueString(), Selected = SAMLConfig.SigningAlgorithm == Evsano.API.Enums.Settings.SamlSigningAlgorithm.RsaSha256 }, new SelectListItem { Text = "RSA SHA 384", Value = Evsano.API.Enums.Settings.SamlSigningAlgorithm.RsaSha384.ToValueString(), Selected = SAMLConfig.SigningAlgorithm == Evsano.API.Enums.Settings.SamlSigningAlgorithm.RsaSha384 }, new SelectListItem { Text = "RSA SHA 512", Value = Evsano.API.Enums.Settings.SamlSigningAlgorithm.RsaSha512.ToValueString(), Selected = SAMLConfig.SigningAlgorithm == Evsano.API.Enums.Settings.SamlSigningAlgorithm.RsaSha512 }, new SelectListItem { Text = "RSA SHA 1(Not Recommended)", Value = Evsano.API.Enums.Settings.SamlSigningAlgorithm.RsaSha1.ToValueString(), Selected = SAMLConfig.SigningAlgorithm == Evsano.API.Enums.Settings.SamlSigningAlgorithm.RsaSha1 } };
        }
        /// <summary>
        /// Called by MVC model validation, in addition to the data annotation attributes. It yields
        /// at most one result.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            // An empty AdminPassword skips the check, so "" with any confirmation passes, while
            // "abc" against "abd" yields an error.
            if (!string.IsNullOrEmpty(AdminPassword) && AdminPassword != ConfirmAdminPassword)
            {
                // Attaches the message to ConfirmAdminPassword so it shows beside that field.
                yield return new ValidationResult(ErrorMessages.PasswordConfirmationDoNotMatch, new[] { "ConfirmAdminPassword" });
            }
        }
    }
}
