/*
 * Models a panelist filter for one client and panel as five optional sections: basic id lists,
 * activity criteria tied to surveys, emails and panelist dates, attribute conditions,
 * survey-answer conditions and survey-assignment conditions. A null section counts as absent.
 * RemoveConditionsBasedOnSurveysInRecycleBin hands a list of survey ids to three sections, each of
 * which drops or nulls the conditions that refer only to those surveys. IsEmpty tests which
 * sections exist, while FilterHasAnyValue inspects their content. In the activity criteria the
 * SurveyId and SurveyIds setters write into shared lists, so the order in which they run changes
 * the result.
 */
using Evsano.API.Enums;
using Evsano.API.Panel.Enums;
using Evsano.API.Reporting;
using HtmlAgilityPack;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evsano.API.Panel
{
    public class PanelistFilterDefinition
    {
        public int ClientId { get; set; }

        public int PanelId { get; set; }

        public BasicFilter Basic { get; set; }

        public ActivityFilter Activity { get; set; }

        public PanelistAttributeFilter PanelistAttributes { get; set; }

        public SurveyDataFilter SurveyData { get; set; }

        public SurveyAssignmentFilter SurveyAssignment { get; set; }

        public PanelistFilterDefinition()
        {
        }

        /// <summary>
        /// Leaves Basic, Activity, SurveyData and SurveyAssignment null, so this filter consists of
        /// attribute conditions only.
        /// </summary>
        public PanelistFilterDefinition(int clientId, int panelId, PanelistAttributeFilter panelistAttributes)
        {
            this.ClientId = clientId;
            this.PanelId = panelId;
            this.PanelistAttributes = panelistAttributes;
        }

        public PanelistFilterDefinition(int clientId, int panelId, BasicFilter basic, ActivityFilter activity, PanelistAttributeFilter panelistAttributes, SurveyDataFilter surveyData, SurveyAssignmentFilter surveyAssignment)
        {
            this.ClientId = clientId;
            this.PanelId = panelId;
            this.Basic = basic;
            this.Activity = activity;
            this.PanelistAttributes = panelistAttributes;
            this.SurveyData = surveyData;
            this.SurveyAssignment = surveyAssignment;
        }


        /// <summary>
        /// Each section prunes itself; Basic and PanelistAttributes hold no survey references here
        /// and are left as they are. Activity tolerates a null list, but SurveyData and
        /// SurveyAssignment call Contains on it whenever they hold conditions, so a non-null list
        /// is required then.
        /// </summary>
        public void RemoveConditionsBasedOnSurveysInRecycleBin(IEnumerable<int> surveyIdsInRecycleBin)
        {
            if (SurveyData != null)
            {
                SurveyData.RemoveInvalidConditions(surveyIdsInRecycleBin);
            }

            if (SurveyAssignment != null)
            {
                SurveyAssignment.RemoveInvalidConditions(surveyIdsInRecycleBin);
            }

            if (Activity != null)
            {
                Activity.RemoveInvalidConditions(surveyIdsInRecycleBin);
            }
        }

        public bool IsEmpty
        {
            get
            {
                // Tests presence only: a section that exists but holds no conditions still makes
                // this false. SurveyAssignment is not one of the four sections checked.
                return Basic == null && Activity == null && PanelistAttributes == null && SurveyData == null;
            }
        }

        public bool FilterHasAnyValue
        {
            get
            {
                // Unlike IsEmpty, this looks at content; any exception inside is caught and
                // reported as false.
                try
                {
                    // True when any of the nine activity criteria is set; each is an object, so
                    // its presence is enough whatever its days or ids hold.
                    bool univariateHasValue = this.Activity?.SurveyCompletedSince != null ||
                                              this.Activity?.SurveyStartedSince != null ||
                                              this.Activity?.LastSurveyActivitySince != null ||
                                              this.Activity?.DaysBetweenEmailSentAndSurveyStarted != null ||
                                              this.Activity?.EmailSentSince != null ||
                                              this.Activity?.LastSurveyResult != null ||
                                              this.Activity?.EmailSent != null ||
                                              this.Activity?.PanelistConfirmedSince != null ||
                                              this.Activity?.PanelistCreatedSince != null;

                    // The lifted comparison treats a null list like an empty one, since null > 0
                    // is false. ExcludePanelistsInSample is not consulted, so a filter holding
                    // only that flag counts as having no value.
                    var basicHasValues = this.Basic?.ExclusionParameters?.Count > 0 ||
                                         this.Basic?.GroupIds?.Count > 0 ||
                                         this.Basic?.PanelistImportIds?.Count > 0 ||
                                         this.Basic?.SampleIds?.Count > 0 ||
                                         this.Basic?.SelectedPanelistIds?.Count > 0;

                    // For the three condition sections at least one condition must be present;
                    // e.g. SurveyData with an empty Conditions list contributes false.
                    var surveyDataHasValues = this.SurveyData?.Conditions?.Count > 0;
                    var panelistAttributesHasValues = this.PanelistAttributes?.Conditions?.Count > 0;
                    var surveyAssignmentHasValue = this.SurveyAssignment?.Conditions?.Count > 0;

                    return univariateHasValue ||
                           basicHasValues ||
                           surveyDataHasValues ||
                           panelistAttributesHasValues ||
                           surveyAssignmentHasValue;
                }
                catch
                {
                    return false;
                }
            }
        }

        public class BasicFilter
        {
            public List<int> PanelistImportIds { get; set; }

            public List<int> GroupIds { get; set; }

            public List<int> SampleIds { get; set; }

            public List<int> SelectedPanelistIds { get; set; }

            public bool ExcludePanelistsInSample { get; set; }

            public List<Evsano.API.Enums.Panel.ExclusionParameter> ExclusionParameters { get; set; }
        }

        /// <summary>
        /// Activity criteria, each null when unused. Seven derive from SurveyInfo and can be
        /// invalidated by deleted surveys; the two PanelistDays ones cannot.
        /// </summary>
        public class ActivityFilter
        {
            public SurveyDays SurveyCompletedSince { get; set; }

            public SurveyDays SurveyStartedSince { get; set; }

            public SurveyDays LastSurveyActivitySince { get; set; }

            public EmailDays DaysBetweenEmailSentAndSurveyStarted { get; set; }

            public EmailDays EmailSentSince { get; set; }

            public SurveyResult LastSurveyResult { get; set; }

            public EmailSentDate EmailSent { get; set; }

            public PanelistDays PanelistCreatedSince { get; set; }

            public PanelistDays PanelistConfirmedSince { get; set; }

            public void RemoveInvalidConditions(IEnumerable<int> surveyIdsInRecycleBin)
            {
                // A null list means nothing is known to be deleted, so every criterion is kept.
                if (surveyIdsInRecycleBin != null)
                {
                    // Each survey-based criterion is set to null, not emptied, when IsValid
                    // reports that all its surveys are in the list; FilterHasAnyValue then no
                    // longer counts it.
                    if (DaysBetweenEmailSentAndSurveyStarted != null && !DaysBetweenEmailSentAndSurveyStarted.IsValid(surveyIdsInRecycleBin))
                    {
                        DaysBetweenEmailSentAndSurveyStarted = null;
                    }

                    if (EmailSent != null && !EmailSent.IsValid(surveyIdsInRecycleBin))
                    {
                        EmailSent = null;
                    }

                    if (EmailSentSince != null && !EmailSentSince.IsValid(surveyIdsInRecycleBin))
                    {
                        EmailSentSince = null;
                    }

                    if (LastSurveyResult != null && !LastSurveyResult.IsValid(surveyIdsInRecycleBin))
                    {
                        LastSurveyResult = null;
                    }

                    if (SurveyCompletedSince != null && !SurveyCompletedSince.IsValid(surveyIdsInRecycleBin))
                    {
                        SurveyCompletedSince = null;
                    }

                    if (SurveyStartedSince != null && !SurveyStartedSince.IsValid(surveyIdsInRecycleBin))
                    {
                        SurveyStartedSince = null;
                    }

                    if (LastSurveyActivitySince != null && !LastSurveyActivitySince.IsValid(surveyIdsInRecycleBin))
                    {
                        LastSurveyActivitySince = null;
                    }
                }
            }

            /// <summary>
            /// Panelist date range in days; both bounds are nullable, so either may be left unset.
            /// </summary>
            public class PanelistDays
            {
                public int? MinDays { get; set; }

                public int? MaxDays { get; set; }
            }

            /// <summary>
            /// Base for activity criteria that point at surveys. SurveyId and SurveyIds both feed
            /// AllSurveyFieldSelections, which collects every value passed in, and _surveyIds,
            /// which SurveyIds exposes.
            /// </summary>
            public abstract class SurveyInfo
            {
                private int _surveyId { get; set; }

                public int SurveyId
                {
                    get
                    {
                        return this._surveyId;
                    }
                    set
                    {
                        // The value is always stored, but only a positive id is appended to both
                        // lists; 0 or a negative value leaves them unchanged. Setting the same
                        // positive id twice appends it twice. Example: on a new instance, SurveyId
                        // = 12 makes both lists {12}.
                        this._surveyId = value;
                        if (value > 0)
                        {
                            if (AllSurveyFieldSelections != null)
                                AllSurveyFieldSelections.Add(value);
                            else
                                AllSurveyFieldSelections = new List<int> { value };

                            if (_surveyIds != null)
                            {
                                _surveyIds.Add(value);
                            }
                            else
                            {
                                _surveyIds = new List<int> { value };
                            }
                        }
                    }
                }

                public List<int> AllSurveyFieldSelections { get; set; }

                private List<int> _surveyIds { get; set; }

                public List<int> SurveyIds
                {
                    get
                    {
                        return this._surveyIds;
                    }
                    set
                    {
                        // When AllSurveyFieldSelections is null the passed list itself becomes it,
                        // so the Add below changes the caller's list; otherwise value is appended,
                        // and a null value there makes AddRange throw ArgumentNullException.
                        if (AllSurveyFieldSelections == null) AllSurveyFieldSelections = value;
                        else AllSurveyFieldSelections.AddRange(value);
                        // A positive SurveyId is appended again here even if the SurveyId setter
                        // already added it. If the collection list is still null at this point, an
                        // empty list is created instead and SurveyId is not added.
                        if (SurveyId > 0)
                        {
                            if (AllSurveyFieldSelections != null)
                                AllSurveyFieldSelections.Add(SurveyId);
                            else
                                AllSurveyFieldSelections = new List<int>();
                        }
                        if (value != null)
                        {
                            // SurveyIds is rebuilt from the full collection with -1 and -2
                            // removed, so those two values survive only in
                            // AllSurveyFieldSelections. Example: after SurveyId = 5, setting
                            // SurveyIds to {-1, 8} yields AllSurveyFieldSelections {5, -1, 8, 5}
                            // and SurveyIds {5, 8, 5}.
                            this._surveyIds = AllSurveyFieldSelections.Where(x => x != -1 && x != -2).ToList();
                            if (_surveyIds != null && _surveyIds.Any())
                            {
                                // The option only moves to SelectedSurvey here, never back to
                                // Default; if filtering leaves nothing, it keeps its previous
                                // value.
                                SurveySelectionOption = SurveySelectionOption.SelectedSurvey;
                            }
                        }
                        else
                        {
                            // A null value leaves SurveyIds as an empty list rather than null.
                            this._surveyIds = new List<int>();
                        }
                    }
                }

                public bool IsValid(IEnumerable<int> surveyIdsInRecycleBin)
                {
                    // Invalid only when every listed survey id is in the recycle bin; a null bin
                    // or no ids counts as valid. Example: SurveyIds {2, 9} with bin {2} is valid,
                    // with bin {2, 9} it is not.
                    return surveyIdsInRecycleBin == null || SurveyIds == null || SurveyIds.Count == 0 || SurveyIds.Any(x => !surveyIdsInRecycleBin.Contains(x));
                }
                /// <summary>
                /// Starts at Default and is switched only by the SurveyIds setter.
                /// </summary>
                public SurveySelectionOption SurveySelectionOption { get; set; } = SurveySelectionOption.Default;
            }

            public class SurveyDays : SurveyInfo
            {
                public int? MinDays { get; set; }

                public int? MaxDays { get; set; }
            }

            public class SurveyResult : SurveyInfo
            {
                public List<DispositionCode> DispositionCodes { get; set; }
            }

            public abstract class EmailInfo : SurveyInfo
            {
                public int EmailTemplateId { get; set; }
            }

            /// <summary>
            /// Unlike SurveyDays, these day bounds are non-nullable and are 0 when unset.
            /// </summary>
            public class EmailDays : EmailInfo
            {
                public int MinDays { get; set; }

                public int MaxDays { get; set; }
            }

            public class EmailSentDate : EmailInfo
            {
                public DateTime Date { get; set; }
            }
        }

        public class PanelistAttributeFilter
        {
            public ConditionType ConditionType { get; set; }

            public string CustomCondition { get; set; }

            public List<PanelistAttributeFilterCondition> Conditions { get; set; }

            /// <summary>
            /// Gets a value indicating if conditions might result in multiple results
            /// </summary>
            /// <returns></returns>
            public bool IsMultipleResultsConditions()
            {
                // True as soon as any condition uses an operator other than Equals; an empty list
                // gives false. Conditions must not be null, since foreach over null throws
                // NullReferenceException.
                foreach (var condition in Conditions)
                {
                    if (condition.Operator != OperatorType.Equals)
                        return true;
                }
                return false;
            }
        }

        public class PanelistAttributeFilterCondition
        {
            public int Index { get; set; }

            public string Attribute { get; set; }

            public string LocalizedAttribute { get; set; }

            public AttributeType AttributeType { get; set; }

            public OperatorType Operator { get; set; }
            public string Value { get; set; }

            public bool DateAsElapsedDays { get; set; }
        }

        public class SurveyDataFilter
        {
            public ConditionType ConditionType { get; set; }

            public string CustomCondition { get; set; }

            public List<SurveyDataFilterCondition> Conditions { get; set; }

            public void RemoveInvalidConditions(IEnumerable<int> deletedSurveyIds)
            {
                if (Conditions != null)
                {
                    // Drops each condition whose SurveyId is listed, e.g. conditions on surveys 3
                    // and 7 with list {7} keep only the one on 3. deletedSurveyIds must be
                    // non-null whenever Conditions is.
                    Conditions = Conditions.Where(x => !deletedSurveyIds.Contains(x.SurveyId)).ToList();
                }
            }
        }

        public class SurveyDataFilterCondition
        {
            public int Index { get; set; }

            public int SurveyId { get; set; }

            public string SurveyName { get; set; }

            public string VariableName { get; set; }

            public OperatorType Operator { get; set; }

            public string Value { get; set; }
        }

        public class SurveyAssignmentFilter
        {
            public List<SurveyAssignmentFilterCondition> Conditions { get; set; }

            public void RemoveInvalidConditions(IEnumerable<int> deletedSurveyIds)
            {
                if (Conditions != null)
                {
                    // Keeps a condition when it selects no surveys or at least one survey not in
                    // the list. Example: selections {4, 5} with list {5} stay; {5} alone is
                    // removed.
                    Conditions = Conditions.Where(x => x.SelectedSurveys == null || x.SelectedSurveys.Count == 0 || x.SelectedSurveys.Any(y => !deletedSurveyIds.Contains(y))).ToList();
                }
            }
        }

        public class SurveyAssignmentFilterCondition
        {
            public Enums.SurveyAssignmentFilterConditionTypes.LinkedConditionType LinkedCondition { get; set; }

            public Enums.SurveyAssignmentFilterConditionTypes.SurveyCondtionType SurveyCondition { get; set; }

            public Enums.SurveyAssignmentFilterConditionTypes.PanelistSurveyStatusType PanelistSurveyStatus { get; set; }

            public int? NumberOfSurvey { get; set; }

            public bool IsPopupEditor { get; set; } = true;
            
            public List<int> SelectedSurveys { get; set; }

            public string SelectedSurveysJson
            {
                get
                {
                    if (SelectedSurveys != null)
                    {
                        // Gives the ids joined with commas and no brackets, e.g. {3, 4} becomes
                        // "3,4"; a null list gives an empty string.
                        return string.Join(",", SelectedSurveys);
                    }
                    return string.Empty;
                }
                set
                {
                    try
                    {
                        // Parses value as a JSON integer array such as "[3,4]"; any exception is
                        // swallowed and SelectedSurveys keeps its previous value.
                        SelectedSurveys = Newtonsoft.Json.JsonConvert.DeserializeObject<List<int>>(value);
                    }
                    catch { }
                }
            }

            public int RowId { get; set; }
        }
    }
}
