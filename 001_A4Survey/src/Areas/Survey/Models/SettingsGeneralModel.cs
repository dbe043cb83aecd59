/*
 * Backs the survey general settings form with the survey's name, link, language, quota, panel and
 * tracking options, and validates them in two stages. Data annotations check required fields and
 * the unanswered-code pattern. Validate then adds cross-field rules that consult the data layer
 * and the equation parser. Languages is excluded from binding and is filled through LanguagesJson
 * as comma-separated text.
 */
using Evsano.API.Enums;
using Evsano.Data;
using Evsano.Data.Respondent;
using Evsano.Framework.Configuration;
using Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web.Mvc;

namespace A4Survey.Areas.Survey.Models
{
    [Bind(Exclude = "Languages")]
    public class SettingsGeneralModel : IValidatableObject
    {
        public SettingsGeneralModel()
        {
            // IsSaas is read from application configuration in the constructor, so every instance,
            // including one created by model binding, reflects the current setting.
            IsSaas = ConfigManager.ApplicationConfig.IsSaaS;
        }

        public bool IsOfflineSurvey { get; set; }

        public bool IsReadonly { get; set; }

        [Required(ErrorMessageResourceName = "RequiredField", ErrorMessageResourceType = typeof(ErrorMessages))]
        public string Name { get; set; }
        
        public string Title { get; set; }
        
        public string Link { get; set; }

        public string CustomSurveyIdentifier { get; set; }
        public string CustomSurveyDomain { get; set; }
        /// <summary>
        /// Indicate if the survey as a custom survey link define (rely in CustomSurveyIdentifier or CustomSurveyDomain).
        /// </summary>
        public bool IsCustomSurveyLink
        {
            get
            {
                // Whitespace counts as set, because only null or empty is tested.
                return !string.IsNullOrEmpty(CustomSurveyIdentifier) || !string.IsNullOrEmpty(CustomSurveyDomain);
            }
        }

        public int Objective { get; set; }

        public QuestionModel CompletionQuestion { get; set; }

        [Required(ErrorMessageResourceType = typeof(ErrorMessages), ErrorMessageResourceName = "RequiredField")]
        public string DefaultLanguage { get; set; }

        public List<string> Languages { get; set; }

        public string LanguagesJson
        {
            get
            {
                // Joins with commas and no spaces: ["en","fr"] gives "en,fr", and a null or empty
                // list gives "".
                if (Languages != null && Languages.Count > 0)
                {
                    return string.Join(",", Languages);
                }

                return string.Empty;
            }
            set
            {
                // Splitting keeps empty entries, so "" yields a one-item list holding an empty
                // string and "en,,fr" yields three items.
                Languages = value.Split(',').ToList();
            }
        }

        public bool InputRequired { get; set; }

        public bool AllowBackwardJump { get; set; }
        public bool AllowAutomaticDataCleaning { get; set; }
        public bool CleanCallingQuestionOnPreloadBranching { get; set; }
        public bool AllowOpenEndLowerCase { get; set; }

        public bool CollectRespondentGeolocation { get; set; }

        public bool SaveRespondentQuestionsDisplayOrder { get; set; }
        public bool SaveRespondentRandomizationPosition { get; set; }

        /// <summary>
        /// Allows an optional leading minus followed by one or more ASCII letters or digits: "-1"
        /// and "99" pass, while "a b" and "-" fail.
        /// </summary>
        [RegularExpression("^-?[A-Za-z\\d]+$", ErrorMessageResourceType = typeof(ErrorMessages), ErrorMessageResourceName = "DefaultViewedButAnsweredCodeMessage")]
        public string DefaultViewedUnansweredQuestionCode { get; set; }
        public string BaseSurveyUrl { get; set; }

        public int ClientId { get; set; }
        public int QuestionnaireId { get; set; }
        public bool HasQuotasFeature { get; set; }
        public bool HasModifyQuotaPermission { get; set; }
        public bool QuotasActive { get; set; }
        public bool QuotasInPercent { get; set; }
        public bool HasPanel { get; set; }
        public int? Points { get; set; }

        public bool AutoSynchronizePanelData { get; set; }

        public string AutoSynchronizePanelDataExclusionFilter { get; set; }

        public ResponseChangeTrackingMode TrackingMode { get; set; }
        public string TrackingVariables { get; set; }
        public int NBTrackingVariables { get; set; }

        public bool IsSaas { get; set; }

        public bool UseS2 { get; set; }

        /// <summary>
        /// Builds a drop-down of the three tracking modes, using the enum value as each option's
        /// value and a localized label as its text.
        /// </summary>
        public static SelectList GetResponseChangeTrackingSelectList()
        {
            return new SelectList(new[]
            {
                new { Value = ResponseChangeTrackingMode.NoTracking, Label = Resources.Labels.NoTracking },
                new { Value = ResponseChangeTrackingMode.TrackAll, Label = Resources.Labels.TrackAll },
                new { Value = ResponseChangeTrackingMode.TrackVariables, Label = Resources.Labels.TrackVariables }
            }, "Value", "Label");
        }

        /// <summary>
        /// Results are yielded lazily, so the checks run only as the caller enumerates them, and
        /// each result names the member it belongs to.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            // Once either custom field is set, the identifier is required and must be unique for
            // this questionnaire. The uniqueness check still runs after a missing identifier has
            // been reported.
            if (IsCustomSurveyLink)
            {
                if (string.IsNullOrEmpty(CustomSurveyIdentifier))
                    yield return new ValidationResult(ErrorMessages.RequiredField, new[] { nameof(CustomSurveyIdentifier) });
                if (!DataContext.Current.Survey.IsUniqueSurveyIdentifier(QuestionnaireId, CustomSurveyIdentifier))
                    yield return new ValidationResult(ErrorMessages.NameAlreadyExists, new[] { nameof(CustomSurveyIdentifier) });
            }
            
            // Percentage quotas need an objective, so QuotasInPercent with Objective 0 adds an
            // error on QuotasInPercent.
            if (QuotasInPercent && Objective == 0)
            {
                yield return new ValidationResult(ErrorMessages.QuotasInPercentWithoutObjective, new[] { "QuotasInPercent" });
            }
            
            // The exclusion filter is parsed only when auto-sync is on and the filter is
            // non-empty, using the session's client and language. A parse error message is
            // reported against the filter field.
            if (AutoSynchronizePanelData && !string.IsNullOrEmpty(AutoSynchronizePanelDataExclusionFilter))
            {
                var parser = new EquationParser(StateManagement.Context.Current.Session.ClientId, QuestionnaireId, StateManagement.Context.Current.Session.Language);
                parser.ParseEquation(AutoSynchronizePanelDataExclusionFilter);

                if (parser.HasError)
                    yield return new ValidationResult(parser.ParsingErrorMessage, new[] { "AutoSynchronizePanelDataExclusionFilter" });
            }
        }
    }
}
