/*
 * Holds the mobile device settings form: automatic support and grid optimization switches for
 * smartphones and tablets, plus four device filters (unknown, unsupported, mobile, tablet). Each
 * filter has an action and the message or URL that action uses. Validate checks that each filter
 * has the text its action needs, and GetTerminationActionsSelectList supplies the action choices
 * shared by all four.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using Evsano.API.Settings;

namespace A4Survey.Areas.Survey.Models
{
    public class SettingsMobileModel : IValidatableObject
    {
        public int QuestionnaireId { get; set; }
        public bool IsReadonly { get; set; }
        public bool AutomaticSmartPhoneSupport { get; set; }
        public bool AutomaticTabletSupport { get; set; }
        public bool OptimizeSmartPhoneGrids { get; set; }
        public bool OptimizeTabletGrids { get; set; }

        public TerminationActions FilterUnknownDeviceAction { get; set; }
        public string FilterUnknownDeviceMessage { get; set; }
        public string FilterUnknownDeviceURL { get; set; }
        public TerminationActions FilterUnsupportedDeviceAction { get; set; }
        public string FilterUnsupportedDeviceMessage { get; set; }
        public string FilterUnsupportedDeviceURL { get; set; }
        public TerminationActions FilterMobileDeviceAction { get; set; }
        public string FilterMobileDeviceMessage { get; set; }
        public string FilterMobileDeviceURL { get; set; }
        public TerminationActions FilterTabletDeviceAction { get; set; }
        public string FilterTabletDeviceMessage { get; set; }
        public string FilterTabletDeviceURL { get; set; }

        /// <summary>
        /// Options run None (labelled No), then display message, then redirect; each Value is the
        /// enum value posted back into a Filter...Action property.
        /// </summary>
        public static SelectList GetTerminationActionsSelectList()
        {
            return new SelectList(new[]{
                    new{ Value = TerminationActions.None, Label = Resources.Labels.No  },
                    new{ Value = TerminationActions.DisplayMessage, Label =  Resources.Labels.YesDisplayMessage},
                    new{ Value = TerminationActions.RedirectToUrl, Label =  Resources.Labels.YesRedirectURL}
                } ,"Value", "Label");
        }

        /// <summary>
        /// Every filter follows one rule: DisplayMessage needs its message, RedirectToUrl needs its
        /// URL, and None needs neither. The else limits a filter to one error, so at most four
        /// errors come back, each keyed to the empty field; whitespace-only text passes because
        /// only null or empty is tested.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            // Example: unknown devices set to RedirectToUrl with a message filled in but an empty
            // URL yield one error on FilterUnknownDeviceURL; the filled message does not matter.
            if (FilterUnknownDeviceAction == TerminationActions.DisplayMessage && string.IsNullOrEmpty(FilterUnknownDeviceMessage))
                yield return new ValidationResult(Resources.ErrorMessages.ValueRequired, new[] { "FilterUnknownDeviceMessage" });
            else if (FilterUnknownDeviceAction == TerminationActions.RedirectToUrl && string.IsNullOrEmpty(FilterUnknownDeviceURL))
                yield return new ValidationResult(Resources.ErrorMessages.ValueRequired, new[] { "FilterUnknownDeviceURL" });
            // Checked independently of the unknown-device result, so both can report errors at
            // once.
            if (FilterUnsupportedDeviceAction == TerminationActions.DisplayMessage && string.IsNullOrEmpty(FilterUnsupportedDeviceMessage))
                yield return new ValidationResult(Resources.ErrorMessages.ValueRequired, new[] { "FilterUnsupportedDeviceMessage" });
            else if (FilterUnsupportedDeviceAction == TerminationActions.RedirectToUrl && string.IsNullOrEmpty(FilterUnsupportedDeviceURL))
                yield return new ValidationResult(Resources.ErrorMessages.ValueRequired, new[] { "FilterUnsupportedDeviceURL" });

            if (FilterMobileDeviceAction == TerminationActions.DisplayMessage && string.IsNullOrEmpty(FilterMobileDeviceMessage))
                yield return new ValidationResult(Resources.ErrorMessages.ValueRequired, new[] { "FilterMobileDeviceMessage" });
            else if (FilterMobileDeviceAction == TerminationActions.RedirectToUrl && string.IsNullOrEmpty(FilterMobileDeviceURL))
                yield return new ValidationResult(Resources.ErrorMessages.ValueRequired, new[] { "FilterMobileDeviceURL" });

            // No check ties the filters to AutomaticSmartPhoneSupport or AutomaticTabletSupport,
            // so the tablet and mobile filters are validated even when those switches are off.
            if (FilterTabletDeviceAction == TerminationActions.DisplayMessage && string.IsNullOrEmpty(FilterTabletDeviceMessage))
                yield return new ValidationResult(Resources.ErrorMessages.ValueRequired, new[] { "FilterTabletDeviceMessage" });
            else if (FilterTabletDeviceAction == TerminationActions.RedirectToUrl && string.IsNullOrEmpty(FilterTabletDeviceURL))
                yield return new ValidationResult(Resources.ErrorMessages.ValueRequired, new[] { "FilterTabletDeviceURL" });
        }
    }
}
