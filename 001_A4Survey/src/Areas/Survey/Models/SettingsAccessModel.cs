/*
 * Holds the survey access settings form. The constructor fills IsSAMLEnabled and
 * HasCustomAccessMode from ConfigManager, and read-only properties derive flags, a label and CSS
 * classes from Mode and the custom access mode configuration. Validate adds cross-field checks on
 * the PIN mask, validity dates, login page URL and SAML attribute. It yields lazily, so each
 * failing check adds its own error keyed to the named field.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Text.RegularExpressions;
using System.Web.Mvc;
using Evsano.API.Settings;
using Evsano.Framework.Configuration;

namespace A4Survey.Areas.Survey.Models
{
    public class SettingsAccessModel : IValidatableObject
    {
        /// <summary>
        /// Runs for every instance, including one the model binder creates for a post, so both
        /// flags reflect current configuration unless posted values overwrite them.
        /// </summary>
        public SettingsAccessModel()
        {
            IsSAMLEnabled = ConfigManager.ApplicationConfig.SingleSignOns.HasFlag(Evsano.Framework.SSO.SAML_2_0);
            HasCustomAccessMode = ConfigManager.CustomAccessModeConfig.IsEnabled;
        }

        public bool IsSAMLEnabled { get; set; }

        public bool HasCustomAccessMode { get; set; }

        public int QuestionnaireId { get; set; }

        public bool IsOfflineSurvey { get; set; }

        public bool IsReadonly { get; set; }
        public SurveyAccessModes Mode { get; set; }

        public bool AutoGeneratePIN { get; set; }
        public string PINGenerationMask { get; set; }

        public AllowSaveNContinueOptions AllowSaveNContinue { get; set; }
        public string Password { get; set; }

        public string LoginPageUrl { get; set; }

        [Display(Name = "ValidPeriodFrom", ResourceType = typeof(Resources.Labels))]
        public System.DateTime? ValidFrom { get; set; }

        [Display(Name = "ValidPeriodTo", ResourceType = typeof(Resources.Labels))]
        public System.DateTime? ValidTo { get; set; }
        /// <summary>
        /// Expiry is not stored: it is true only when both dates are set, so ValidFrom alone gives
        /// false. Assigning false clears both dates, assigning true changes nothing, and dates
        /// assigned afterwards set them again.
        /// </summary>
        public bool CanSurveyExpire
        {
            get
            {
                return ValidFrom.HasValue && ValidTo.HasValue;
            }
            set
            {
                if (!value)
                {
                    ValidFrom = null;
                    ValidTo = null;
                }
            }
        }

        public bool EnableLegacyBrowserWarning { get; set; }

        /// <summary>
        /// True for SAML mode, or for Custom mode when the custom access configuration is enabled
        /// and its UI supports SAML.
        /// </summary>
        public bool IsSAMLAuthentication
        {
            get
            {
                return Mode == SurveyAccessModes.SAML ||
                    (Mode == SurveyAccessModes.Custom && ConfigManager.CustomAccessModeConfig.IsEnabled 
                                                                && ConfigManager.CustomAccessModeConfig.UI.SupportSAML);
            }
        }

        /// <summary>
        /// Only Custom mode with the configuration enabled can turn this on; every other mode gives
        /// false.
        /// </summary>
        public bool IsSaveNContinueDisabled { get { return Mode == SurveyAccessModes.Custom && ConfigManager.CustomAccessModeConfig.IsEnabled 
                                                            && ConfigManager.CustomAccessModeConfig.UI.GetSettingsOverrides().DisableSaveAndContinue; } }

        public string SAMLAttribute { get; set; }

        public string CustomAccessModeLabel { get { return ConfigManager.CustomAccessModeConfig.UI.GetAccessModeLabel(); } }

        public string CustomAccessModeCssClasses { get { return ConfigManager.CustomAccessModeConfig.UI.GetCustomAccessModeCssClasses(); } }

        public static SelectList GetAllowSaveNContinueOptionsSelectList()
        {
            return new SelectList(
                new[]{
                    new{ Value = AllowSaveNContinueOptions.Always, Label = Resources.Labels.Always },
                    new{ Value = AllowSaveNContinueOptions.NotCompleted, Label = Resources.Labels.IfNotCompleted },
                    new{ Value = AllowSaveNContinueOptions.Never, Label = Resources.Labels.Never },
                    new{ Value = AllowSaveNContinueOptions.NoCookie, Label = Resources.Labels.DoNotUseCookies }
                }, "Value", "Label");
        }

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            if (AutoGeneratePIN && string.IsNullOrEmpty(PINGenerationMask))
                yield return new ValidationResult(Resources.ErrorMessages.PinMaskIsRequired, new[] { "PINGenerationMask" });

            // Checked only when both dates are present, so an open-ended range passes, and equal
            // dates pass too.
            if (ValidFrom.HasValue && ValidTo.HasValue && (ValidFrom.Value > ValidTo.Value || ValidTo.Value < ValidFrom.Value))
                yield return new ValidationResult(Resources.ErrorMessages.InvalidDateRange, new[] { "ValidFrom" });

            if (!string.IsNullOrEmpty(LoginPageUrl))
            {
                if (!Regex.IsMatch(LoginPageUrl, @"(((ht|f)tp(s?):\/\/)|(www\.[^ \[\]\}\{\(\)\n\r\t]+)|(([012]?[0-9]{1,2}\.){3}[012]?[0-9]{1,2})\/)([^ \}\{\(\),;'<>\n\r\t]+)([^\. \(\),;'<>\n\r\t])|(([012]?[0-9]{1,2}\.){3}[012]?[0-9]{1,2})"))
                {
                    yield return new ValidationResult(Resources.ErrorMessages.UrlIsInvalid, new[] { "LoginPageUrl" });
                }
            }
            // Only SAML mode needs the attribute; Custom mode with SAML support, which also makes
            // IsSAMLAuthentication true, is not checked here.
            if (Mode == SurveyAccessModes.SAML && string.IsNullOrEmpty(SAMLAttribute))
                yield return new ValidationResult(Resources.ErrorMessages.RequiredField, new[] { "SAMLAttribute" });
        }
    }
}
