/*
 * Edits a client's license limits as eleven LicenseCounterDTO properties, one for each counter
 * type handled here. The limits constructor first resets every counter to unlimited through Init.
 * It then replaces the counters whose type appears in the given limits, so types missing from the
 * list stay unlimited. GetLimits maps the counters back into CounterValue entries keyed by the
 * same types, mirroring the constructor's switch.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Evsano.Data;
using Evsano.API;
using Evsano.Data.Licensing;
using Evsano.API.Client.DTO;
using Evsano.API.Enums.Client;
using Evsano.Model.ClientDatabase;

namespace A4Survey.Areas.Admin.Models
{
    public class LicenseLimitsEditorModel
    {
        /// <summary>
        /// Leaves every counter null. GetLimits dereferences each counter, so the counters must be
        /// set by Init or by binding before GetLimits is called.
        /// </summary>
        public LicenseLimitsEditorModel() { }

        public LicenseLimitsEditorModel(IEnumerable<Limit> limits)
        {
            // Init runs first so that every counter exists even when limits is null or lacks some
            // types.
            Init();
            if (limits != null)
            {
                // If a type appears twice, the later limit wins, because each match replaces the
                // property. Types outside the eleven cases are ignored.
                foreach (var limit in limits)
                {
                    switch (limit.CounterTypeEnum)
                    {
                        case LicenseCounterType.MaxQuestions:
                            // Each case builds a fresh DTO that copies the limit's value and its
                            // unlimited flag as they are. A counter can therefore carry a MaxValue
                            // while also being flagged unlimited.
                            this.QuestionsPerSurvey = new LicenseCounterDTO { MaxValue =  limit.Value, Type = LicenseCounterType.MaxQuestions, Unlimited = limit.IsUnlimited };
                            break;

                        case LicenseCounterType.MaxQuestionVariables:
                            this.VariablesPerQuestion = new LicenseCounterDTO { MaxValue = limit.Value, Type = LicenseCounterType.MaxQuestionVariables, Unlimited = limit.IsUnlimited };
                            break;

                        case LicenseCounterType.MaxQuestionChoices:
                            this.ChoicesPerQuestion = new LicenseCounterDTO { MaxValue = limit.Value, Type = LicenseCounterType.MaxQuestionChoices, Unlimited = limit.IsUnlimited };
                            break;

                        case LicenseCounterType.MaxQuestionActions:
                            this.ActionsPerQuestion = new LicenseCounterDTO { MaxValue = limit.Value, Type = LicenseCounterType.MaxQuestionActions, Unlimited = limit.IsUnlimited };
                            break;

                        case LicenseCounterType.MaxStrata:
                            this.StrataPerSurvey = new LicenseCounterDTO { MaxValue = limit.Value, Type = LicenseCounterType.MaxStrata, Unlimited = limit.IsUnlimited };
                            break;

                        case LicenseCounterType.MaxCaseGenerator:
                            this.MaxCaseGeneration = new LicenseCounterDTO { MaxValue = limit.Value, Type = LicenseCounterType.MaxCaseGenerator, Unlimited = limit.IsUnlimited };
                            break;

                        case LicenseCounterType.MaxRespondents:
                            this.RespondentsPerSurvey = new LicenseCounterDTO { MaxValue = limit.Value, Type = LicenseCounterType.MaxRespondents, Unlimited = limit.IsUnlimited };
                            break;

                        case LicenseCounterType.MaxSimulatedRespondents:
                            this.MaxSimulatedRespondent = new LicenseCounterDTO { MaxValue = limit.Value, Type = LicenseCounterType.MaxSimulatedRespondents, Unlimited = limit.IsUnlimited };
                            break;

                        case LicenseCounterType.MaxSimulations:
                            this.MaxConcurrentSimulations = new LicenseCounterDTO { MaxValue = limit.Value, Type = LicenseCounterType.MaxSimulations, Unlimited = limit.IsUnlimited };
                            break;

                        case LicenseCounterType.MaxPanelSize:
                            this.MaxPanelSize = new LicenseCounterDTO { MaxValue = limit.Value, Type = LicenseCounterType.MaxPanelSize, Unlimited = limit.IsUnlimited };
                            break;

                        case LicenseCounterType.MaxUploadFileSize:
                            this.MaxFileUploadSize = new LicenseCounterDTO { MaxValue = limit.Value, Type = LicenseCounterType.MaxUploadFileSize, Unlimited = limit.IsUnlimited };
                            break;
                    }
                }
            }
        }

        // Surveys
        public LicenseCounterDTO QuestionsPerSurvey { get; set; }
        public LicenseCounterDTO VariablesPerQuestion { get; set; }
        public LicenseCounterDTO ChoicesPerQuestion { get; set; }
        public LicenseCounterDTO ActionsPerQuestion { get; set; }
        public LicenseCounterDTO StrataPerSurvey { get; set; }

        // Results & publishing
        public LicenseCounterDTO MaxCaseGeneration { get; set; }
        public LicenseCounterDTO RespondentsPerSurvey { get; set; }

        // Simulations
        public LicenseCounterDTO MaxSimulatedRespondent { get; set; }
        public LicenseCounterDTO MaxConcurrentSimulations { get; set; }

        // Panel
        public LicenseCounterDTO MaxPanelSize { get; set; }

        // Settings
        public LicenseCounterDTO MaxFileUploadSize { get; set; }

        public void Init()
        {
            // The chained assignment gives every property the same single LicenseCounterDTO
            // instance. Changing a field on one of them changes all of them until a property is
            // reassigned. The constructor's switch reassigns only the types it finds.
            QuestionsPerSurvey =
            VariablesPerQuestion =
            ChoicesPerQuestion =
            ActionsPerQuestion =
            StrataPerSurvey =
            MaxCaseGeneration =
            RespondentsPerSurvey =
            MaxSimulatedRespondent =
            MaxConcurrentSimulations =
            MaxPanelSize =
            MaxFileUploadSize = new LicenseCounterDTO { Unlimited = true };
        }

        /// <summary>
        /// GetValueOrDefault turns a null MaxValue into 0. For example, an unlimited counter with
        /// no value becomes a CounterValue of 0 with the unlimited flag true.
        /// </summary>
        public Dictionary<LicenseCounterType, CounterValue> GetLimits()
        {
            return new Dictionary<LicenseCounterType, CounterValue>()
            {
                { LicenseCounterType.MaxQuestions, new CounterValue(this.QuestionsPerSurvey.MaxValue.GetValueOrDefault(), this.QuestionsPerSurvey.Unlimited) },
                { LicenseCounterType.MaxQuestionVariables, new CounterValue(this.VariablesPerQuestion.MaxValue.GetValueOrDefault(), this.VariablesPerQuestion.Unlimited) },
                { LicenseCounterType.MaxQuestionChoices, new CounterValue(this.ChoicesPerQuestion.MaxValue.GetValueOrDefault(), this.ChoicesPerQuestion.Unlimited) },
                { LicenseCounterType.MaxQuestionActions, new CounterValue(this.ActionsPerQuestion.MaxValue.GetValueOrDefault(), this.ActionsPerQuestion.Unlimited) },
                { LicenseCounterType.MaxStrata, new CounterValue(this.StrataPerSurvey.MaxValue.GetValueOrDefault(), this.StrataPerSurvey.Unlimited) },
                { LicenseCounterType.MaxCaseGenerator, new CounterValue(this.MaxCaseGeneration.MaxValue.GetValueOrDefault(), this.MaxCaseGeneration.Unlimited) },
                { LicenseCounterType.MaxRespondents, new CounterValue(this.RespondentsPerSurvey.MaxValue.GetValueOrDefault(), this.RespondentsPerSurvey.Unlimited) },
                { LicenseCounterType.MaxSimulatedRespondents, new CounterValue(this.MaxSimulatedRespondent.MaxValue.GetValueOrDefault(), this.MaxSimulatedRespondent.Unlimited) },
                { LicenseCounterType.MaxSimulations, new CounterValue(this.MaxConcurrentSimulations.MaxValue.GetValueOrDefault(), this.MaxConcurrentSimulations.Unlimited) },
                { LicenseCounterType.MaxPanelSize, new CounterValue(this.MaxPanelSize.MaxValue.GetValueOrDefault(), this.MaxPanelSize.Unlimited) },
                { LicenseCounterType.MaxUploadFileSize, new CounterValue(this.MaxFileUploadSize.MaxValue.GetValueOrDefault(), this.MaxFileUploadSize.Unlimited) }
            };
        }
    }
}
