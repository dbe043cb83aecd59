/*
 * Holds the termination settings form. Each case (general termination, completed, screened out,
 * interrupted, quota met or closed, inactive survey, re-access) has an action plus the message and
 * redirect URL that action may use, and there is an optional survey provider variable. Validate
 * checks that each chosen action has its text, yielding one error per missing field, and does not
 * check URL format.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Evsano.API.Settings;

namespace A4Survey.Areas.Survey.Models
{
    public class SettingsTerminationModel : IValidatableObject
    {

        public int QuestionnaireId { get; set; }
        public bool IsReadonly { get; set; }
        public TerminationActions TerminationAction { get; set; }
        public string TerminationActionMessage { get; set; }
        public string TerminationActionRedirectURL { get; set; }
        public TerminationActions CompletedTerminationAction { get; set; }
        public string CompletedTerminationActionMessage { get; set; }
        public string CompletedTerminationActionRedirectURL { get; set; }
        public TerminationActions ScreenedOutTerminationAction { get; set; }
        public string ScreenedOutTerminationActionMessage { get; set; }
        public string ScreenedOutTerminationActionRedirectURL { get; set; }
        public TerminationActions InterruptedTerminationAction { get; set; }
        public string InterruptedTerminationActionMessage { get; set; }
        public string InterruptedTerminationActionRedirectURL { get; set; }
        public QuotaMetOrCloseActions QuotaMetOrClosedAction { get; set; }
        public string QuotaMetOrClosedMessage { get; set; }
        public string QuotaMetOrClosedRedirectURL { get; set; }
        public TerminationActions InactiveSurveyAction { get; set; }
        public string InactiveSurveyActionMessage { get; set; }
        public string InactiveSurveyActionRedirectURL { get; set; }
        public SurveyReaccessActions SurveyReaccessAction { get; set; }
        public string SurveyReaccessActionMessage { get; set; }
        public string SurveyReaccessActionRedirectURL { get; set; }
        public bool UseSurveyProvider { get; set; }
        public string SurveyProviderVariableName { get; set; }

        /// <summary>
        /// Each group applies one rule with its own enum: a message action needs the message, a
        /// redirect needs the URL, and any other value needs nothing. The else gives a group at
        /// most one error, and groups do not depend on each other, so up to eight errors can come
        /// back together; whitespace-only text passes.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext) {
            // Example: TerminationAction RedirectToUrl with an empty URL adds an error on
            // TerminationActionRedirectURL even when TerminationActionMessage is filled in, since
            // only the field of the chosen action is checked.
            if (TerminationAction == TerminationActions.DisplayMessage && string.IsNullOrEmpty(TerminationActionMessage))
                yield return new ValidationResult(Resources.ErrorMessages.ValueRequired, new[] { "TerminationActionMessage" });
            else if (TerminationAction == TerminationActions.RedirectToUrl && string.IsNullOrEmpty(TerminationActionRedirectURL))
                yield return new ValidationResult(Resources.ErrorMessages.ValueRequired, new[] { "TerminationActionRedirectURL" });

            // The completed, screened-out and interrupted groups reuse TerminationActions and the
            // same two checks.
            if (CompletedTerminationAction == TerminationActions.DisplayMessage && string.IsNullOrEmpty(CompletedTerminationActionMessage))
                yield return new ValidationResult(Resources.ErrorMessages.ValueRequired, new[] { "CompletedTerminationActionMessage" });
            else if (CompletedTerminationAction == TerminationActions.RedirectToUrl && string.IsNullOrEmpty(CompletedTerminationActionRedirectURL))
                yield return new ValidationResult(Resources.ErrorMessages.ValueRequired, new[] { "CompletedTerminationActionRedirectURL" });

            if (ScreenedOutTerminationAction == TerminationActions.DisplayMessage && string.IsNullOrEmpty(ScreenedOutTerminationActionMessage))
                yield return new ValidationResult(Resources.ErrorMessages.ValueRequired, new[] { "ScreenedOutTerminationActionMessage" });
            else if (ScreenedOutTerminationAction == TerminationActions.RedirectToUrl && string.IsNullOrEmpty(ScreenedOutTerminationActionRedirectURL))
                yield return new ValidationResult(Resources.ErrorMessages.ValueRequired, new[] { "ScreenedOutTerminationActionRedirectURL" });

            if (InterruptedTerminationAction == TerminationActions.DisplayMessage && string.IsNullOrEmpty(InterruptedTerminationActionMessage))
                yield return new ValidationResult(Resources.ErrorMessages.ValueRequired, new[] { "InterruptedTerminationActionMessage" });
            else if (InterruptedTerminationAction == TerminationActions.RedirectToUrl && string.IsNullOrEmpty(InterruptedTerminationActionRedirectURL))
                yield return new ValidationResult(Resources.ErrorMessages.ValueRequired, new[] { "InterruptedTerminationActionRedirectURL" });

            // Quota uses QuotaMetOrCloseActions, whose message choice is DisplayMessageAndExit
            // rather than DisplayMessage, and this check matches only that member.
            if (QuotaMetOrClosedAction == QuotaMetOrCloseActions.DisplayMessageAndExit && string.IsNullOrEmpty(QuotaMetOrClosedMessage))
                yield return new ValidationResult(Resources.ErrorMessages.ValueRequired, new[] { "QuotaMetOrClosedMessage" });
            else if (QuotaMetOrClosedAction == QuotaMetOrCloseActions.RedirectToUrl && string.IsNullOrEmpty(QuotaMetOrClosedRedirectURL))
                yield return new ValidationResult(Resources.ErrorMessages.ValueRequired, new[] { "QuotaMetOrClosedRedirectURL" });

            // The inactive survey group shares TerminationActions with the four groups above.
            if (InactiveSurveyAction == TerminationActions.DisplayMessage && string.IsNullOrEmpty(InactiveSurveyActionMessage))
                yield return new ValidationResult(Resources.ErrorMessages.ValueRequired, new[] { "InactiveSurveyActionMessage" });
            else if (InactiveSurveyAction == TerminationActions.RedirectToUrl && string.IsNullOrEmpty(InactiveSurveyActionRedirectURL))
                yield return new ValidationResult(Resources.ErrorMessages.ValueRequired, new[] { "InactiveSurveyActionRedirectURL" });

            // Re-access uses its own SurveyReaccessActions enum, with DisplayMessage and
            // RedirectToUrl members.
            if (SurveyReaccessAction == SurveyReaccessActions.DisplayMessage && string.IsNullOrEmpty(SurveyReaccessActionMessage))
                yield return new ValidationResult(Resources.ErrorMessages.ValueRequired, new[] { "SurveyReaccessActionMessage" });
            else if (SurveyReaccessAction == SurveyReaccessActions.RedirectToUrl && string.IsNullOrEmpty(SurveyReaccessActionRedirectURL))
                yield return new ValidationResult(Resources.ErrorMessages.ValueRequired, new[] { "SurveyReaccessActionRedirectURL" });

            // The provider variable name is required only when UseSurveyProvider is set; otherwise
            // any value, including null, passes.
            if (UseSurveyProvider && string.IsNullOrEmpty(SurveyProviderVariableName))
                yield return new ValidationResult(Resources.ErrorMessages.ValueRequired, new[] { "SurveyProviderVariableName" });
        }
    }
}
