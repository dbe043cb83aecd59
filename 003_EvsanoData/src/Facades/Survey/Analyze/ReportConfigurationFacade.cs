/*
 * Stores per-user, per-survey report settings and per-question section settings through a unit of
 * work, keyed by user id, survey id and a report type byte. A report configuration keeps
 * serialized ResultsOptions JSON in Settings. Section rows hang off a configuration and are
 * identified by a string Key holding a question id or name. Get-or-create methods save a new
 * configuration at once when none matches; update methods load a configuration by id, rewrite its
 * settings JSON or its filter, then call SaveChanges, and do nothing if it is missing. The active
 * filter is a child record whose ordered response conditions are synced against the list sent from
 * the UI.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Newtonsoft.Json;
using Evsano.Model.ReportingClient;
using Evsano.API.Analyze;
using Evsano.Data.Reports;
using Evsano.API.Analyze.DTO;
using Lorvelin.Model.ClientReportingDatabase;
using Evsano.Data.Converters;

namespace Evsano.Data.Facades.Survey.Analyze
{
    public class ReportConfigurationFacade 
    {
        /// <summary>
        /// Every query and save in this class goes through this unit of work; the class holds no
        /// other state between calls.
        /// </summary>
        private IUnitOfWork UnitOfWork { get; set; }

        public ReportConfigurationFacade(IUnitOfWork unitOfwork)
        {
            UnitOfWork = unitOfwork;
        }

        /// <summary>
        /// Matches on user, survey and the report type stored as a byte. Callers take the first
        /// match, so if several rows share these three values, only one is used.
        /// </summary>
        private IQueryable<ReportConfiguration> GetReportConfigurationQuery(int userId, int surveyId, ReportConfigurationType reportType)
        {
            return UnitOfWork.ReportConfigurations
                .Where(config => config.UserId == userId && 
                                 config.SurveyId == surveyId &&
                                 config.Type == (byte)reportType);
        }
        public ReportConfiguration GetOrCreateParticipationReportConfiguration(int userId, int surveyId, ReportConfigurationType reportType)
        {
            var reportConfig = GetReportConfigurationQuery(userId, surveyId, reportType).FirstOrDefault();

            if (reportConfig == null)
            {
                // Participation configurations start with an empty Settings string, not the
                // default ResultsOptions JSON that GetOrCreateReportConfiguration writes.
                reportConfig = new ReportConfiguration()
                {
                    Id = 0,
                    UserId = userId,
                    SurveyId = surveyId,
                    Type = (byte)reportType,
                    Settings = "",
                };

                UnitOfWork.ReportConfigurations.Add(reportConfig);
                // Saved straight away, so the new row is in the store before it is returned.
                UnitOfWork.SaveChanges();
            }

            return reportConfig;
        }
        public ReportConfiguration GetOrCreateReportConfiguration(int userId, int surveyId, ReportConfigurationType reportType)
        {
            var reportConfig = GetReportConfigurationQuery(userId, surveyId, reportType).FirstOrDefault();

            if (reportConfig == null)
            {
                // New report configurations default to the survey's default language, column
                // charts and visible choice codes. UpdateReportConfigurationSettings later keeps
                // this Language, and only UpdateReportLanguage changes it.
                reportConfig = new ReportConfiguration()
                {
                    Id = 0,
                    UserId = userId,
                    SurveyId = surveyId,
                    Type = (byte)reportType,
                    Settings = JsonConvert.SerializeObject(new ResultsOptions() { 
                        Language = DataContext.Current.Analyze.GetSurveyDefaultLanguage(surveyId),
                        ChartType = API.Charting.ChartType.Column,
                        ShowChoiceCodes = true
                    })
                };

                UnitOfWork.ReportConfigurations.Add(reportConfig);
                UnitOfWork.SaveChanges();
            }

            return reportConfig;
        }

        /// <summary>
        /// Filters sections through their parent configuration and orders them by Id, which gives
        /// GetDisplayedQuestionIds a stable order for paging.
        /// </summary>
        private IQueryable<ReportSectionConfiguration> GetReportSectionConfigurationsQuery(int userId, int surveyId, ReportConfigurationType reportType)
        {
            return UnitOfWork.ReportSectionConfigurations
                .Where(section => section.ReportConfiguration.UserId == userId && 
                                  section.ReportConfiguration.SurveyId == surveyId &&
                                  section.ReportConfiguration.Type == (byte)reportType)
                .OrderBy(section => section.Id);
        }
        /// <summary>
        /// This overload matches on the parent configuration id alone and applies no ordering.
        /// </summary>
        internal IQueryable<ReportSectionConfiguration> GetReportSectionConfigurationsQuery(int reportConfigurationId)
        {
            return UnitOfWork.ReportSectionConfigurations.Where(config => config.ReportConfigurationId == reportConfigurationId);
        }
        public IEnumerable<int> GetDisplayedQuestionIds(int userId, int surveyId, ReportConfigurationType reportType, int pageStart, int pageSize)
        {
            var sectionsQuery = GetReportSectionConfigurationsQuery(userId, surveyId, reportType);

            // load page of sections
            if (pageSize > 0)
            {
                // A pageSize of 0 or less returns every section. Otherwise pageStart is a
                // zero-based offset: pageStart 20 with pageSize 10 yields the 21st to 30th
                // sections by Id.
                sectionsQuery = sectionsQuery.Skip(pageStart).Take(pageSize);
            }

            // Only the Key strings are fetched. Each key is parsed to int lazily as the result is
            // enumerated, so a non-numeric key throws FormatException at that point rather than
            // here.
            return sectionsQuery.Select(section => section.Key).ToArray().Select((string sectionKey) =>
            {
                return int.Parse(sectionKey);
            });
        }

        public IEnumerable<ReportSectionConfiguration> GetReportSectionConfigurations(int userId, int surveyId, ReportConfigurationType reportType, IEnumerable<int> questionIds)
        {
            // Ids become strings because section Keys are strings, so the Contains test compares
            // like with like inside the query.
            var stringQuestionIds = questionIds.Select((id) => id.ToString()).ToArray();

            return GetReportSectionConfigurationsQuery(userId, surveyId, reportType)
                .Where(config => stringQuestionIds.Contains(config.Key))
                .ToArray();
        }
        public ReportSectionConfiguration CreateOrUpdateReportSectionConfiguration(int userId, int surveyId, int reportConfigurationId, string questionName, ReportConfigurationType reportType, 
            string settings, bool visible = true)
        {
            // Looks the section up by its own user, survey, type and Key columns rather than
            // through the parent configuration, so reportConfigurationId is used only when a new
            // row is created.
            var reportSectionConfig = UnitOfWork.ReportSectionConfigurations
                .Where(config => config.UserId == userId && config.SurveyId == surveyId && config.Type == (byte)reportType && config.Key == questionName)
                .FirstOrDefault();

            if (reportSectionConfig == null)
            {
                reportSectionConfig = new ReportSectionConfiguration()
                {
                    UserId = userId,
                    SurveyId = surveyId,
                    Key = questionName,
                    Type = (byte)reportType,
                    ReportConfigurationId = reportConfigurationId
                };
                UnitOfWork.ReportSectionConfigurations.Add(reportSectionConfig);
            }

            // Visible and Settings are overwritten on new and existing rows alike; calling with
            // the default visible argument shows a hidden section again.
            reportSectionConfig.Visible = visible;
            reportSectionConfig.Settings = settings;
            UnitOfWork.SaveChanges();

            return reportSectionConfig;
        }
        public void HideReportSectionQuestions(int userId, int surveyId, int reportConfigurationId, List<string> questionNames)
        {
            // Limited to the Report configuration type. Names with no matching row are ignored,
            // and matching rows are kept in the store, marked hidden with their settings cleared.
            var hiddenQuestions = UnitOfWork.ReportSectionConfigurations
               .Where(config => config.UserId == userId && config.SurveyId == surveyId && config.Type == (byte)ReportConfigurationType.Report && questionNames.Contains(config.Key));

            foreach (ReportSectionConfiguration question in hiddenQuestions)
            {
                question.Visible = false;
                question.Settings = string.Empty;
            }

            UnitOfWork.SaveChanges();
        }
        public ReportSectionConfiguration NewReportSectionConfiguration(int reportConfigId, int userId, int surveyId, string key, ReportSectionConfigurationType reportSectionType, string settings, int? parentId = null)
        {
            // Builds a section with Visible set to true; it is neither added to the unit of work
            // nor saved here. Its Type comes from ReportSectionConfigurationType.
            return new ReportSectionConfiguration()
            {
                Id = 0,
                ReportConfigurationId = reportConfigId,
                UserId = userId,
                SurveyId = surveyId,
                Key = key,
                Type = (byte)reportSectionType,
                ParentId = parentId,
                Visible = true,
                Settings = settings
            };
        }

        public void UpdateActiveFilter(int reportConfigurationId, FilterDTO filter)
        {
            var reportConfig = UnitOfWork.ReportConfigurations
                .Where(c => c.Id == reportConfigurationId)
                .FirstOrDefault();

            if (reportConfig != null)
            {
                var reportConfigFilter = reportConfig.ReportConfigurationFilter;
                // A configuration without a filter gets a new filter record attached before the
                // fields are copied onto it.
                if (reportConfigFilter == null)
                {
                    reportConfigFilter = new Lorvelin.Model.ClientReportingDatabase.ReportConfigurationFilter();
                    reportConfig.ReportConfigurationFilter = reportConfigFilter;
                }
                reportConfigFilter.InterviewStatus = (int)filter.InterviewStatus;
                reportConfigFilter.DateFilterType = (byte)filter.DateFilterType;
                reportConfigFilter.StartDateFilter = filter.StartDateFilter;
                reportConfigFilter.EndDateFilter = filter.EndDateFilter;
                
                // When ResponsesFilter is null, the stored response type, syntax and conditions
                // stay as they were, and only the status and date fields change.
                if (filter.ResponsesFilter != null)
                {
                    reportConfigFilter.ResponseFilterType = filter.ResponsesFilter.ConditionType;
                    reportConfigFilter.ResponseFilterSyntax = filter.ResponsesFilter.Syntax;

                    // Both lists are copied to arrays before they are walked, so removing leftover
                    // conditions below does not change a collection being enumerated.
                    var filterConditionAlreadyExisting = reportConfigFilter.ResponseFilterConditions.ToArray().AsEnumerable().GetEnumerator();
                    var uiConditions = filter.ResponsesFilter.Conditions.ToArray().AsEnumerable().GetEnumerator();

                    // Pairs UI conditions with stored rows by order, reusing a stored row while
                    // any remain and creating a new condition after that. With 3 stored and 2 from
                    // the UI, the first 2 are overwritten and the third is removed below. With 1
                    // stored and 3 from the UI, 1 is reused and 2 are created.
                    while (uiConditions.MoveNext())
                    {
                        var filterCondition = filterConditionAlreadyExisting.MoveNext() ? filterConditionAlreadyExisting.Current : new ResponseFilterCondition();
                        //sometimes filters don't get initialized correctly 
                        filterCondition.ReportConfigurationFilter = reportConfigFilter;

                        var uiConditionFilter = uiConditions.Current;
                        filterCondition.Position = uiConditionFilter.Index;
                        filterCondition.VariableName = uiConditionFilter.VariableToEvaluateName;
                        filterCondition.Operator = (byte)uiConditionFilter.Operator;
                        filterCondition.Value = uiConditionFilter.Value;
                    }

                    // The enumerator resumes where the pairing stopped, so only stored conditions
                    // beyond the UI count are removed.
                    while (filterConditionAlreadyExisting.MoveNext())
                    {
                        UnitOfWork.ResponseFilterConditions.Remove(filterConditionAlreadyExisting.Current);
                    }
                }

                UnitOfWork.SaveChanges();
            }
        }
        public FilterDTO GetReportActiveFilter(int userId, int surveyId, ReportConfigurationType reportType)
        {
            // Gives null when no configuration matches or it has no filter; only a found filter is
            // converted to a DTO.
            var filter = GetReportConfigurationQuery(userId, surveyId, reportType)
                .Select(config => config.ReportConfigurationFilter).FirstOrDefault();

            FilterDTO filterDTO = null;
            if(filter != null)
            {
                filterDTO = AnalyzeFilterConverter.From(filter);
            }

            return filterDTO;
        }
        public void ClearActiveFilter(int reportConfigurationId)
        {
            var reportConfig = UnitOfWork.ReportConfigurations
                .Where(c => c.Id == reportConfigurationId)
                .FirstOrDefault();

            // The null-conditional check makes a missing configuration or filter a no-op. Only the
            // filter record is removed; the configuration stays.
            if (reportConfig?.ReportConfigurationFilter != null)
            {
                UnitOfWork.ReportConfigurationFilters.Remove(reportConfig.ReportConfigurationFilter);
                UnitOfWork.SaveChanges();
            }
        }

        public void UpdateReportLanguage(int reportConfigurationId, string language)
        {
            var reportConfig = UnitOfWork.ReportConfigurations
                .Where(c => c.Id == reportConfigurationId).FirstOrDefault();

            if (reportConfig != null)
            {
                // Settings must hold ResultsOptions JSON. Only Language changes, and the other
                // options are written back as they were read.
                ResultsOptions results = JsonConvert.DeserializeObject<ResultsOptions>(reportConfig.Settings);
                results.Language = language;
                reportConfig.Settings = JsonConvert.SerializeObject(results);

                UnitOfWork.SaveChanges();
            }
        }

        public void UpdateReportQuestionPanelDisplay(int reportConfigurationId, bool hideQuestionPanel)
        {
            var reportConfig = UnitOfWork.ReportConfigurations
                .Where(c => c.Id == reportConfigurationId).FirstOrDefault();

            if (reportConfig != null)
            {
                // Same read-modify-write as UpdateReportLanguage, applied to HideQuestionPanel
                // alone.
                ResultsOptions results = JsonConvert.DeserializeObject<ResultsOptions>(reportConfig.Settings);
                results.HideQuestionPanel = hideQuestionPanel;
                reportConfig.Settings = JsonConvert.SerializeObject(results);

                UnitOfWork.SaveChanges();
            }
        }
        public void UpdateReportConfigurationSettings(int userId, int surveyId, ReportConfigurationType reportType, ResultsOptions options)
        {
            // Creates the configuration with default settings if none exists, so an update for a
            // new user and survey still has stored JSON to read.
            var reportConfig = GetOrCreateReportConfiguration(userId, surveyId, reportType);

            if (reportConfig != null)
            {
                ResultsOptions existingResults = JsonConvert.DeserializeObject<ResultsOptions>(reportConfig.Settings);

                // keep language
                options.Language = existingResults.Language;

                // The caller's options replace the whole settings object except Language, which
                // was just copied from the stored JSON, so this method cannot change the report
                // language.
                reportConfig.Settings = JsonConvert.SerializeObject(options);
                UnitOfWork.SaveChanges();
            }
        }
    }
}
