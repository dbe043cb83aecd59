namespace Evsano.WebAPI.Converters.Panel
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using API.DTO.Panel;
    using API.Exceptions.WebAPI;
    using API.Panel;
    using API.WebAPI.Results;
    using Evsano.API.Analyze.DTO;
    using Evsano.Data;
    using Models.Definition.Panel.Panelist;
    using WebAPI.Extenstions;
    using PanelistFilterDefinition = API.Panel.PanelistFilterDefinition;

    /// <summary>
    /// Static witch represents all panelist extraction convertions..
    /// </summary>
    internal static class PanelistExtractionConverter
    {
        /// <summary>
        /// The exception message for Invalid survey selection options.
        /// </summary>
        private const string InvalidSurveySelectionMessage = "When the SurveySelectionOption value is 'SelectedSurvey' then we should have filled the values for 'SurveyIds'";

        /// <summary>
        /// Converts an <see cref="PanelistAdditionalExportOptions"/> instance to an <see cref="AdditionalExportOptions"/> instance.
        /// </summary>
        /// <param name="inputExportOptions">The <see cref="PanelistAdditionalExportOptions"/> to convert.</param>
        /// <returns>An <see cref="AdditionalExportOptions"/> instance.</returns>
        internal static AdditionalExportOptions ConvertedAdditionalExportOptions(PanelistAdditionalExportOptions inputExportOptions)
        {
            // No null check: a null options object throws NullReferenceException. Every flag is
            // copied one to one, so a new option must be added here or it is silently left at its
            // default.
            return new AdditionalExportOptions
            {
                ConvertToAge = inputExportOptions.ConvertToAge,
                ConvertToLabels = inputExportOptions.ConvertToLabels,
                DaysSinceCompletion = inputExportOptions.DaysSinceCompletion,
                DaysSinceLastActivity = inputExportOptions.DaysSinceLastActivity,
                DaysSinceLastEmail = inputExportOptions.DaysSinceLastEmail,
                DaysSinceLastSampled = inputExportOptions.DaysSinceLastSampled,
                NumberOfCompletedSurveys = inputExportOptions.NumberOfCompletedSurveys,
                NumberOfEmailsSent = inputExportOptions.NumberOfEmailsSent,
                NumberOfParticipations = inputExportOptions.NumberOfParticipations,
                NumberOfSamples = inputExportOptions.NumberOfSamples,
                NumberOfSmsSent = inputExportOptions.NumberOfSmsSent,
            };
        }

        /// <summary>
        /// Converts an <see cref="List{T}"/> of attribute names instances to an <see cref="List{T}"/> of <see cref="PanelAttributeDTO"/> instances.
        /// </summary>
        /// <param name="availableAttributes">The <see cref="List{T}"/> of <see cref="PanelAttributeDTO"/> to convert.</param>
        /// <param name="inputAttributeNames">The <see cref="IEnumerable{T}" /> of attribute names to convert.</param>
        /// <returns>An <see cref="List{T}"/> of <see cref="PanelAttributeDTO"/> instances.</returns>
        internal static List<PanelAttributeDTO> ConvertPanelistAttributes(IEnumerable<PanelAttributeDTO> availableAttributes, List<string> inputAttributeNames)
        {
            // Keeps only the available attributes whose names appear in the requested list,
            // compared case-insensitively in the current culture. Unknown names are dropped
            // without error, duplicates in the request add nothing, and the result follows the
            // order of availableAttributes, not the request.
            var panelistAttribute = new List<PanelAttributeDTO>();

            panelistAttribute.AddRange(availableAttributes.Where(aa => inputAttributeNames.Any(a => a.Equals(aa.Name, global::System.StringComparison.CurrentCultureIgnoreCase))).Select(s => new PanelAttributeDTO
            {
                Id = s.Id,
                Name = s.Name,
                Type = s.Type,
            }).ToList());

            return panelistAttribute;
        }

        /// <summary>
        /// Converts an <see cref="PanelistFilterDefinition"/> instance to an <see cref="PanelistFilterDefinition"/> instance.
        /// </summary>
        /// <param name="clientId">The client id.</param>
        /// <param name="panelId">The panel id.</param>
        /// <param name="availableAttributes">The <see cref="IEnumerable{T}"/> of Attributes instances to convert.</param>
        /// <param name="inputFilter">The <see cref="PanelistFilterDefinition"/> to convert.</param>
        /// <returns>An <see cref="PanelistFilterDefinition"/> instance.</returns>
        internal static PanelistFilterDefinition ConvertPanelFilter(int clientId, int panelId, IEnumerable<PanelAttributeDTO> availableAttributes, Models.Definition.Panel.Panelist.PanelistFilterDefinition inputFilter)
        {
            // Each missing section becomes an empty filter object rather than null, so downstream
            // code can read every section without null checks. The client and panel ids come from
            // the caller, not from the input filter.
            return new PanelistFilterDefinition
            {
                ClientId = clientId,
                PanelId = panelId,
                Basic = inputFilter.Basic != null ? ConvertBasicFilter(inputFilter.Basic) : new PanelistFilterDefinition.BasicFilter(),
                Activity = inputFilter.Activity != null ? ConvertActivityHistoryFilter(inputFilter.Activity) : new PanelistFilterDefinition.ActivityFilter(),
                PanelistAttributes = inputFilter.PanelistAttributes != null ? ConvertPanelistAttributeFilter(availableAttributes, inputFilter.PanelistAttributes) : new PanelistFilterDefinition.PanelistAttributeFilter(),
                SurveyData = inputFilter.SurveyData != null ? ConvertSurveyDataFilter(inputFilter.SurveyData) : new PanelistFilterDefinition.SurveyDataFilter(),
                SurveyAssignment = inputFilter.SurveyAssignment != null ? ConvertSurveyAssignmentFilter(inputFilter.SurveyAssignment) : new PanelistFilterDefinition.SurveyAssignmentFilter(),
            };
        }

        /// <summary>
        /// Converts an <see cref="BasicFilter"/> instance to an <see cref="PanelistFilterDefinition.BasicFilter"/> instance.
        /// </summary>
        /// <param name="basicFilter">The <see cref="BasicFilter"/> to convert.</param>
        /// <returns>An <see cref="PanelistFilterDefinition.BasicFilter"/> instance.</returns>
        internal static PanelistFilterDefinition.BasicFilter ConvertBasicFilter(BasicFilter basicFilter)
        {
            return new PanelistFilterDefinition.BasicFilter
            {
                PanelistImportIds = basicFilter.PanelistImportIds,
                GroupIds = basicFilter.GroupIds,
                SampleIds = basicFilter.SampleIds,
                ExclusionParameters = basicFilter.ExclusionParameters,
            };
        }

        /// <summary>
        /// Converts an <see cref="ActivityFilter"/> instance to an <see cref="PanelistFilterDefinition.ActivityFilter"/> instance.
        /// </summary>
        /// <param name="filter">The <see cref="ActivityFilter"/> to convert.</param>
        /// <returns>An <see cref="PanelistFilterDefinition.ActivityFilter"/> instance.</returns>
        internal static PanelistFilterDefinition.ActivityFilter ConvertActivityHistoryFilter(ActivityFilter filter)
        {
            // Each criterion is converted only when present; absent ones keep the defaults of a
            // new ActivityFilter.
            var activityFilter = new PanelistFilterDefinition.ActivityFilter();

            if (filter.SurveyCompletedSince != null)
            {
                // nameof passes the property name so the exception message points at the exact
                // criterion that failed validation.
                activityFilter.SurveyCompletedSince = GetSurveyDaysObject(nameof(filter.SurveyCompletedSince), filter.SurveyCompletedSince);
            }

            if (filter.DaysBetweenEmailSentAndSurveyStarted != null)
            {
                activityFilter.DaysBetweenEmailSentAndSurveyStarted = GetEmailDaysObject(nameof(filter.DaysBetweenEmailSentAndSurveyStarted), filter.DaysBetweenEmailSentAndSurveyStarted);
            }

            if (filter.SurveyStartedSince != null)
            {
                activityFilter.SurveyStartedSince = GetSurveyDaysObject(nameof(filter.SurveyStartedSince), filter.SurveyStartedSince);
            }

            if (filter.LastSurveyActivitySince != null)
            {
                activityFilter.LastSurveyActivitySince = GetSurveyDaysObject(nameof(filter.LastSurveyActivitySince), filter.LastSurveyActivitySince);
            }

            if (filter.EmailSentSince != null)
            {
                activityFilter.EmailSentSince = GetEmailDaysObject(nameof(filter.EmailSentSince), filter.EmailSentSince);
            }

            if (filter.LastSurveyResult != null)
            {
                var surveyResult = filter.LastSurveyResult;

                // Rejected when the selection option is 'SelectedSurvey' but no SurveyIds are
                // given, per the message; the exception stops the whole conversion, and earlier
                // criteria are not returned.
                if (!surveyResult.ValidateSurveySelection())
                {
                    throw new InvalidSurveySelectionException($"{nameof(filter.LastSurveyResult)}: {InvalidSurveySelectionMessage}");
                }

                activityFilter.LastSurveyResult = new PanelistFilterDefinition.ActivityFilter.SurveyResult
                {
                    DispositionCodes = surveyResult.DispositionCodes,
                    SurveyIds = surveyResult.SurveyIds,
                    SurveySelectionOption = surveyResult.SurveySelectionOption,
                };
            }

            if (filter.EmailSent != null)
            {
                var emailSent = filter.EmailSent;

                // Same survey selection rule as the other criteria; the message is prefixed with
                // EmailSent so the caller can tell which part was rejected.
                if (!emailSent.ValidateSurveySelection())
                {
                    throw new InvalidSurveySelectionException($"{nameof(filter.EmailSent)}: {InvalidSurveySelectionMessage}");
                }

                activityFilter.EmailSent = new PanelistFilterDefinition.ActivityFilter.EmailSentDate()
                {
                    Date = emailSent.Date,
                    EmailTemplateId = emailSent.EmailTemplateId,
                    SurveyIds = emailSent.SurveyIds,
                    SurveySelectionOption = emailSent.SurveySelectionOption
                };
            }

            // Panelist day ranges involve no survey selection, so they skip validation.
            if (filter.PanelistCreatedSince != null)
            {
                activityFilter.PanelistCreatedSince = GetPanelistDaysObject(filter.PanelistCreatedSince);
            }

            if (filter.PanelistConfirmedSince != null)
            {
                activityFilter.PanelistConfirmedSince = GetPanelistDaysObject(filter.PanelistConfirmedSince);
            }

            return activityFilter;
        }

        /// <summary>
        /// Converts an <see cref="PanelistAttributeFilterDefinition"/> instance to an <see cref="PanelistFilterDefinition.PanelistAttributeFilter"/> instance.
        /// </summary>
        /// <param name="availableAttributes">The <see cref="IEnumerable{T}"/> of <see cref="PanelAttributeDTO"/> to convert.</param>
        /// <param name="filter">The <see cref="PanelistAttributeFilterDefinition"/> to convert.</param>
        /// <returns>An <see cref="PanelistFilterDefinition.PanelistAttributeFilter"/> instance.</returns>
        internal static PanelistFilterDefinition.PanelistAttributeFilter ConvertPanelistAttributeFilter(IEnumerable<PanelAttributeDTO> availableAttributes, PanelistAttributeFilterDefinition filter)
        {
            // Condition type and custom condition are copied even when no condition survives the
            // matching below.
            var panelistAttribute = new PanelistFilterDefinition.PanelistAttributeFilter
            {
                ConditionType = filter.ConditionType,
                CustomCondition = filter.CustomCondition,
            };

            // With null or empty conditions the Conditions property keeps its default from the new
            // filter object.
            if (filter.Conditions != null && filter.Conditions.Any())
            {
                // Indexes are 1-based and dense over kept conditions only: with conditions A, B, C
                // where B names an unknown attribute, A gets 1 and C gets 2. A custom condition
                // that refers to indexes should be read with this renumbering in mind.
                int conditionIndex = 1;
                var conditions = new List<PanelistFilterDefinition.PanelistAttributeFilterCondition>();

                foreach (var condition in filter.Conditions)
                {
                    // Matching here ignores case with the invariant culture, unlike
                    // ConvertPanelistAttributes, which uses the current culture. A null attribute
                    // name in availableAttributes throws.
                    var matchingAttribute = availableAttributes.FirstOrDefault(a => a.Name.Equals(condition.Attribute, StringComparison.InvariantCultureIgnoreCase));

                    // Conditions on unknown attributes are dropped silently, and the attribute
                    // type is taken from the panel definition, not from the request.
                    if (matchingAttribute != null)
                    {
                        conditions.Add(new PanelistFilterDefinition.PanelistAttributeFilterCondition
                        {
                            Index = conditionIndex,
                            Attribute = condition.Attribute,
                            AttributeType = matchingAttribute.Type,
                            Operator = condition.Operator,
                            Value = condition.Value,
                            DateAsElapsedDays = condition.DateAsElapsedDays,
                        });

                        conditionIndex++;
                    }
                }

                panelistAttribute.Conditions = conditions;
            }

            return panelistAttribute;
        }

        /// <summary>
        /// Converts an <see cref="SurveyDataFilter"/> instance to an <see cref="PanelistFilterDefinition.SurveyDataFilter"/> instance.
        /// </summary>
        /// <param name="filter">The <see cref="SurveyDataFilter"/> to convert.</param>
        /// <returns>An <see cref="PanelistFilterDefinition.SurveyDataFilter"/> instance.</returns>
        internal static PanelistFilterDefinition.SurveyDataFilter ConvertSurveyDataFilter(SurveyDataFilter filter)
        {
            var surveyData = new PanelistFilterDefinition.SurveyDataFilter
            {
                ConditionType = filter.ConditionType,
                CustomCondition = filter.CustomCondition
            };

            if (filter.Conditions != null && filter.Conditions.Any())
            {
                // Indexes start at 1 and every condition is kept, so the indexes match the input
                // order.
                int conditionIndex = 1;

                var conditions = new List<PanelistFilterDefinition.SurveyDataFilterCondition>();
                foreach (var condition in filter.Conditions)
                {
                    conditions.Add(new PanelistFilterDefinition.SurveyDataFilterCondition
                    {
                        Index = conditionIndex,
                        SurveyId = condition.SurveyId,
                        SurveyName = DataContext.Current.Survey.GetSurvey(condition.SurveyId).Name,
                        VariableName = condition.VariableName,
                        Operator = condition.Operator,
                        Value = condition.Value
                    });
                    conditionIndex++;
                }

                surveyData.Conditions = conditions;
            }

            return surveyData;
        }

        /// <summary>
        /// Converts an <see cref="SurveyAssignmentFilter"/> instance to an <see cref="PanelistFilterDefinition.SurveyAssignmentFilter"/> instance.
        /// </summary>
        /// <param name="filter">The <see cref="SurveyAssignmentFilter"/> to convert.</param>
        /// <returns>An <see cref="PanelistFilterDefinition.SurveyAssignmentFilter"/> instance.</returns>
        internal static PanelistFilterDefinition.SurveyAssignmentFilter ConvertSurveyAssignmentFilter(SurveyAssignmentFilter filter)
        {
            // Conditions are copied without indexes or validation; null or empty input leaves the
            // default Conditions.
            var surveyAssignment = new PanelistFilterDefinition.SurveyAssignmentFilter();

            if (filter.Conditions != null && filter.Conditions.Any())
            {
                var conditions = new List<PanelistFilterDefinition.SurveyAssignmentFilterCondition>();
                foreach (var condition in filter.Conditions)
                {
                    conditions.Add(new PanelistFilterDefinition.SurveyAssignmentFilterCondition
                    {
                        LinkedCondition = condition.LinkedCondition,
                        SurveyCondition = condition.SurveyCondition,
                        PanelistSurveyStatus = condition.PanelistSurveyStatus,
                        SelectedSurveys = condition.SelectedSurveyIds
                    });
                }

                surveyAssignment.Conditions = conditions;
            }

            return surveyAssignment;
        }

        /// <summary>
        /// Gets the survey days object.
        /// </summary>
        /// <param name="parameterName">Name of the parameter.</param>
        /// <param name="input">The input.</param>
        /// <returns>An <see cref="PanelistFilterDefinition.ActivityFilter.SurveyDays"/> instance.</returns>
        /// <exception cref="InvalidSurveySelectionException">Thrown when survey selection is invalid.</exception>
        internal static PanelistFilterDefinition.ActivityFilter.SurveyDays GetSurveyDaysObject(string parameterName, SurveyDays input)
        {
            // Validation runs before copying, so an invalid selection never produces a partial
            // object; a null input throws NullReferenceException, and callers check for null
            // first.
            if (!input.ValidateSurveySelection())
            {
                throw new InvalidSurveySelectionException($"{parameterName}: {InvalidSurveySelectionMessage}");
            }

            return new PanelistFilterDefinition.ActivityFilter.SurveyDays
            {
                MinDays = input.MinDays,
                MaxDays = input.MaxDays,
                SurveyIds = input.SurveyIds,
                SurveySelectionOption = input.SurveySelectionOption,
            };
        }

        /// <summary>
        /// Gets the email days object.
        /// </summary>
        /// <param name="parameterName">Name of the parameter.</param>
        /// <param name="input">The input.</param>
        /// <returns>An <see cref="PanelistFilterDefinition.ActivityFilter.EmailDays"/> instance.</returns>
        /// <exception cref="InvalidSurveySelectionException">Thrown when survey selection is invalid.</exception>
        internal static PanelistFilterDefinition.ActivityFilter.EmailDays GetEmailDaysObject(string parameterName, EmailDays input)
        {
            // Same rule as GetSurveyDaysObject, with the email template id also copied.
            if (!input.ValidateSurveySelection())
            {
                throw new InvalidSurveySelectionException($"{parameterName}: {InvalidSurveySelectionMessage}");
            }

            return new PanelistFilterDefinition.ActivityFilter.EmailDays
            {
                MinDays = input.MinDays,
                MaxDays = input.MaxDays,
                SurveyIds = input.SurveyIds,
                SurveySelectionOption = input.SurveySelectionOption,
                EmailTemplateId = input.EmailTemplateId
            };
        }

        /// <summary>
        /// Gets the panelist days object.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>An <see cref="PanelistFilterDefinition.ActivityFilter.PanelistDays"/> instance.</returns>
        internal static PanelistFilterDefinition.ActivityFilter.PanelistDays GetPanelistDaysObject(PanelistDays input)
        {
            // Copies the range as given; no check that MinDays does not exceed MaxDays.
            return new PanelistFilterDefinition.ActivityFilter.PanelistDays()
            {
                MinDays = input.MinDays,
                MaxDays = input.MaxDays
            };
        }

        /// <summary>
        /// Converts an <see cref="IEnumerable{T}"/> of <see cref="ExtractionDTO"/> instances to an <see cref="IEnumerable{T}"/> of <see cref="ExtractionResult"/> instances.
        /// </summary>
        /// <param name="extractions">The <see cref="IEnumerable{T}"/> of <see cref="ExtractionDTO"/> instances to convert.</param>
        /// <returns>An <see cref="IEnumerable{T}"/> of <see cref="ExtractionResult"/> instances.</returns>
        internal static IEnumerable<ExtractionResult> ConvertExtractionResult(IEnumerable<ExtractionDTO> extractions)
        {
            // Status comes from StatusEnum rather than a raw status field. A null sequence throws,
            // and the lazy projection re-reads the source on each enumeration.
            return extractions.Select(e => new ExtractionResult() { ExtractionId = e.Id, Name = e.Name, Status = e.StatusEnum });
        }
    }
}
