/*
 * Builds localized report data for surveys, offline fieldwork and panel imports as System.Data
 * DataSets, and writes typed DTO lists and open-end coding data into Aspose.Cells workbooks. Each
 * public Export method creates a DataSet and adds one DataTable per section through private
 * Generate methods. Each of those tables gets invariant column names, then a first row of
 * translated captions, then data rows from DataContext.Current.Analyze or the panel facade, with
 * decimals usually rounded to two places. The quick-results path first fills the shared Labels
 * dictionary, which its table builders read, so SetQuickResultsLabels must run before them.
 * ExportExcel copies DTO rows into a string DataTable by reflection, formatting per DTO type for
 * spreadsheets and using fixed column lists for CSV, and ExportOpenEnd lays out question, choice
 * and coding sections at computed row offsets.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using Evsano.API;
using Evsano.API.Analyze;
using Evsano.API.Analyze.DTO;
using Evsano.API.DTO;
using Evsano.API.Enums;
using Evsano.API.MultiMode.DTO;
using Evsano.API.Panel;
using Evsano.API.Projects.DTO;
using FilterDTO = Evsano.API.Analyze.DTO.FilterDTO;
using Evsano.Data;
using Evsano.Data.Analyze;
using Evsano.Data.Facades.Panel;
using Evsano.Data.Reports;
using Lorvelin.Model.ClientReportingDatabase;
using Evsano.Resources;
using Aspose.Cells;
using Newtonsoft.Json;
using Torrira.StateManagement;

namespace Evsano.BLL.Reporting
{

    /// <summary>
    /// Keeps no data between calls except the Labels dictionary, which ExportQuickResults replaces
    /// on every call and its private builders then read.
    /// </summary>
    public class ReportDataService
    {
        #region Members

        /// <summary>
        /// Row cap for the daily-tracking and device queries; the device query receives it as
        /// PageLength with PageStart 0, so at most 10000 device rows reach that table.
        /// </summary>
        private const int MaxDataRowLength = 10000;

        /// <summary>
        /// Names of export columns that have no matching DTO property and are computed instead;
        /// GetGenerateColumnValue supplies the value for IsMultiMention.
        /// </summary>
        private List<string> GeneratedColumns =
            new List<string>()
            {
                //MultiMode
                "IsMultiMention"
            };

        #endregion Members

        // Fill the data tables

        #region Survey Status

        /// <summary>
        /// Exports the survey status.
        /// </summary>
        /// <param name="clientId">The client identifier.</param>
        /// <param name="surveyId">The survey identifier.</param>
        /// <param name="language">The language.</param>
        /// <returns></returns>
        public DataSet ExportSurveyStatus(int clientId, int surveyId, string language, TimeZoneInfo timeZoneInfo, FilterDTO filter)
        {
            // Table names must be unique within a DataSet, which is why the two statistics tables
            // below are named after their distribution type; the order of the Add calls is the
            // order of the sections in the export.
            var dataSet = new DataSet("SurveyStatus");

            dataSet.Tables.Add(GenerateSurveyStatusSummary(clientId, surveyId, language, filter, timeZoneInfo));
            dataSet.Tables.Add(GenerateDropOutResult(clientId, surveyId, language, filter, timeZoneInfo));
            // The same builder runs twice, and its DistributionType argument picks the table name
            // (Emails or Sms), the wording of the two average captions and which channel's
            // statistics are queried.
            dataSet.Tables.Add(GenerateStatisticsResult(clientId, surveyId, language, filter, timeZoneInfo, DistributionType.Email));
            dataSet.Tables.Add(GenerateStatisticsResult(clientId, surveyId, language, filter, timeZoneInfo, DistributionType.SMS));
            dataSet.Tables.Add(GenerateDailyTrackingResult(clientId, surveyId, language, timeZoneInfo, filter));
            dataSet.Tables.Add(GenerateDeviceResult(clientId, surveyId, language, filter, timeZoneInfo));

            return dataSet;
        }

        /// <summary>
        /// Builds a two-row table: captions first, then a single row of totals from
        /// GetSummaryNumbers for the filter and time zone.
        /// </summary>
        private DataTable GenerateSurveyStatusSummary(int clientId, int surveyId, string language, FilterDTO filter,
                                                      TimeZoneInfo timeZone)
        {
            var table = new DataTable("Summary");

            // Column names are invariant keys; the captions a reader sees come from the first row
            // added below, not from these names.
            table.Columns.AddRange(new[]
                {
                    new DataColumn("TotalSample"),
                    new DataColumn("TotalRespondents"),
                    new DataColumn("Completed"),
                    new DataColumn("DropOut"),
                    new DataColumn("Interrupted"),
                    new DataColumn("ScreenedOut"),
                    new DataColumn("QuotaMet"),
                    new DataColumn("CompleteRate"),
                    new DataColumn("AvgCompletionTime")
                });

            // Caption row, which must have as many values as the columns declared above in the
            // same order, because Rows.Add maps values by position and throws if given more values
            // than columns.
            table.Rows.Add(new object[]
                {
                    Evsano.Resources.Labels.TotalSample,
                    Evsano.Resources.Labels.TotalResponses,
                    Evsano.Resources.Labels.Completed,
                    Evsano.Resources.Labels.DropOuts,
                    Evsano.Resources.Labels.Interrupted,
                    Evsano.Resources.Labels.ScreenOut,
                    Evsano.Resources.Labels.QuotaMetClosed,
                    Evsano.Resources.Labels.CompletionRate,
                    Evsano.Resources.Labels.AvgCompletionTime
                });

            var info = DataContext.Current.Analyze.GetSummaryNumbers(surveyId, filter, timeZone);
            // AvgCompletionTime is a TimeSpan shown as whole minutes: 7.4 minutes becomes 7, and a
            // midpoint such as 6.5 becomes 6 because Math.Round defaults to rounding half to even.
            table.Rows.Add(
                new object[]
                    {
                        info.Sample,
                        info.Responses,
                        info.Completed,
                        info.DropOut,
                        info.Interrupted,
                        info.ScreenedOut,
                        info.Closed,
                        Math.Round(info.CompletionRate, 2),
                        (int)Math.Round(info.AvgCompletionTime.TotalMinutes)
                    });

            return table;
        }

        /// <summary>
        /// Lists, for each last displayed question, how many respondents dropped out there and what
        /// share that is, one row per item returned by GetDropOutSectionData.
        /// </summary>
        private DataTable GenerateDropOutResult(int clientId, int surveyId, string language, FilterDTO filter,
                                                TimeZoneInfo timeZone)
        {
            var table = new DataTable("DropOut");

            table.Columns.AddRange(new[]
                {
                    new DataColumn("Name"),
                    new DataColumn("Frequency"),
                    new DataColumn("Percentage")
                });

            table.Rows.Add(new object[]
                {
                    Evsano.Resources.Labels.Question,
                    Evsano.Resources.Labels.DropOuts,
                    Evsano.Resources.Labels.Percentage
                });

            // No rows follow the caption row when the query returns no items, so an empty result
            // still yields a one-row table.
            foreach (var item in DataContext.Current.Analyze.GetDropOutSectionData(surveyId, language, filter, timeZone))
                table.Rows.Add(new object[]
                    {
                        item.LastDisplayedQuestionName,
                        item.Frequency,
                        Math.Round(item.Percent, 2)
                    });

            return table;
        }

        /// <summary>
        /// Emits a caption row and one row of invitation statistics for a single channel; only the
        /// two average captions change wording between mail and SMS.
        /// </summary>
        private DataTable GenerateStatisticsResult(int clientId, int surveyId, string language, FilterDTO filter,
                                                   TimeZoneInfo timeZone, DistributionType distributionType)
        {
            var table = new DataTable(distributionType.Equals(DistributionType.SMS) ? "Sms" : "Emails");

            table.Columns.AddRange(new[]
                {
                    new DataColumn("TotalInvitations"),
                    new DataColumn("TotalSent"),
                    new DataColumn("TotalBounced"),
                    new DataColumn("ParticipationRate"),
                    new DataColumn("BouncedRate"),
                    new DataColumn("AvgMailResponse"),
                    new DataColumn("AvgMailCompleted")
                });

            table.Rows.Add(new object[]
                {
                    Evsano.Resources.Labels.TotalInvitations,
                    Evsano.Resources.Labels.TotalSent,
                    Evsano.Resources.Labels.TotalBounced,
                    Evsano.Resources.Labels.ParticipationRate,
                    Evsano.Resources.Labels.BounceRate,
                    distributionType.Equals(DistributionType.SMS)
                        ? Evsano.Resources.Labels.AverageSmsPerResponse
                        : Evsano.Resources.Labels.AverageMailPerResponse,
                    distributionType.Equals(DistributionType.SMS)
                        ? Evsano.Resources.Labels.AverageSmsPerCompleted
                        : Evsano.Resources.Labels.AverageMailPerCompleted
                });

            // Null averages become 0 before rounding, so the cells show 0 instead of staying
            // blank; the participation and bounce rates are written unrounded.
            var statised = DataContext.Current.Analyze.GetInvitationStatistics(surveyId, filter, timeZone, distributionType);
            table.Rows.Add(new object[]
                {
                    statised.TotalInvitations,
                    statised.TotalSent,
                    statised.TotalBounced,
                    statised.ParticipationRate,
                    statised.BouncedRate,
                    Math.Round(statised.AveragePerResponse ?? 0, 2),
                    Math.Round(statised.AveragePerCompleted ?? 0, 2)
                });
            return table;
        }

        /// <summary>
        /// Writes one row per day returned by GetDailyTrackingResults, bounded by MaxDataRowLength;
        /// the two running-total columns get empty captions in the caption row.
        /// </summary>
        private DataTable GenerateDailyTrackingResult(int clientId, int surveyId, string language, TimeZoneInfo timeZoneInfo, FilterDTO filter)
        {
            var table = new DataTable("DailyTracking");

            table.Columns.AddRange(new[]
                {
                    new DataColumn("Date"),
                    new DataColumn("Completed"),
                    new DataColumn("Percentage"),
                    new DataColumn("SurveySessions"),
                    new DataColumn("CompleteRate"),
                    new DataColumn("TotalCompleted"),
                    new DataColumn("TotalSurveySessions")
                });

            table.Rows.Add(new object[]
                {
                    Evsano.Resources.Labels.Date,
                    Evsano.Resources.Labels.Completed,
                    Evsano.Resources.Labels.PercentageOfTotal,
                    Evsano.Resources.Labels.SurveySessions,
                    Evsano.Resources.Labels.CompletionRate,
                    string.Empty,
                    string.Empty
                });

            foreach (var item in DataContext.Current.Analyze.GetDailyTrackingResults(surveyId, MaxDataRowLength, 0, timeZoneInfo, filter))
            {
                // A missing date gives an empty cell; present dates use the current culture's
                // short date pattern.
                var dateValue = item.Date.HasValue ? (item.Date.Value.ToShortDateString()) : string.Empty;

                table.Rows.Add(new object[]
                    {
                        dateValue,
                        item.Completed,
                        Math.Round(item.CompletedPercentage, 2),
                        item.Responses,
                        Math.Round(item.CompletionRate, 2),
                        item.TotalCompleted,
                        item.TotalSurveySessions
                    });
            }

            return table;
        }

        /// <summary>
        /// Lists completions and survey sessions per device type and OS version from the Data page
        /// of a single query starting at row 0.
        /// </summary>
        private DataTable GenerateDeviceResult(int clientId, int surveyId, string language, FilterDTO filter, TimeZoneInfo timeZoneInfo)
        {
            var table = new DataTable("Devices");

            table.Columns.AddRange(new[]
                {
                    new DataColumn("DeviceType"),
                    new DataColumn("OsVersion"),
                    new DataColumn("TotalCompleted"),
                    new DataColumn("TotalCompletedPercentage"),
                    new DataColumn("SurveySessions"),
                    new DataColumn("CompletionRate")
                });

            table.Rows.Add(new object[]
                {
                    Evsano.Resources.Labels.DeviceType,
                    Evsano.Resources.Labels.DeviceOSVersion,
                    Evsano.Resources.Labels.Completed,
                    Evsano.Resources.Labels.PercentageOfTotal,
                    Evsano.Resources.Labels.SurveySessionsCount,
                    Evsano.Resources.Labels.CompletionRate
                });

            // Device type and OS values are cast to nullable enums before translation, the
            // translated OS name and its version are joined with one space, and null percentages
            // or rates become 0 before rounding.
            foreach (var item in DataContext.Current.Analyze.GetDeviceStatiticsForDataTable(surveyId, filter,
                                                                                             new DataTableParamsDTO
                                                                                                 {
                                                                                                     PageStart = 0,
                                                                                                     PageLength =
                                                                                                         MaxDataRowLength
                                                                                                 }, timeZoneInfo).Data)
                table.Rows.Add(new object[]
                    {
                        Evsano.Resources.TypeTranslator.TranslateEnum((DeviceType?)item.DeviceType),
                        string.Format("{0} {1}", Evsano.Resources.TypeTranslator.TranslateEnum((DeviceOS?)item.DeviceOs), item.DeviceOsVersion),
                        item.TotalCompleted,
                        Math.Round(item.TotalCompletedPercentage ?? 0, 2),
                        item.SurveySessionsCount,
                        Math.Round(item.CompletionRate ?? 0, 2)
                    });

            return table;
        }

        #endregion Survey Status

        #region Quick Results

        /// <summary>
        /// Caption lookup for the quick-results tables, keyed by invariant names and filled by
        /// SetQuickResultsLabels; because this field is named Labels, code in this class must write
        /// the full Evsano.Resources.Labels name to reach the resource class.
        /// </summary>
        Dictionary<string, string> Labels;

        /// <summary>
        /// For each question, adds a statistics table and one or more detail tables whose kind
        /// depends on the question and variable types; tables are appended in question order.
        /// </summary>
        public DataSet ExportQuickResults(int clientId, int surveyId, string language, ReportConfiguration configuration, ResultsOptions options, TimeZoneInfo timeZoneInfo, IEnumerable<ReportQuestion> questions)
        {
            var dataSet = new DataSet("QuickResults");
            // Must run before any builder below that indexes Labels, otherwise the field is still
            // null or holds captions from an earlier call's language.
            SetQuickResultsLabels(language);

            // One ReportFilter built from the configuration is shared by every query in the loop.
            var filter = new ReportFilter(configuration.ReportConfigurationFilter);
            foreach (var question in questions)
            {
                // Generated-column variables are dropped first, so a question whose variables are
                // all generated adds no tables at all.
                var variables = question.Variables.Where(x => x.Type != (byte)API.Enums.VariableType.GeneratedColumn).ToArray();

                if (variables != null && variables.Count() > 0)
                {
                    var variableIds = string.Join(",", variables.Select(x => x.Id));
                    // Open-end questions get no statistics table; every other type gets a
                    // {question}_STATS table covering all remaining variables, whose ids are
                    // passed as one comma-separated string such as 12,15,18.
                    if (question.Type != (byte)QuestionType.OpenEnd && question.Type != (byte)QuestionType.OpenEndMultiline) dataSet.Tables.Add(this.GenerateQuestionStatResult(clientId, surveyId, question.Name, variableIds, language, filter));

                    // Ranking questions get a single {question}_DETAILS table of average ranks and
                    // skip the per-variable tables entirely.
                    if (question.Type == (byte)QuestionType.Ranking || question.Type == (byte)QuestionType.MultipleChoiceRanking)
                        dataSet.Tables.Add(this.GenerateRankingQuestionResult(clientId, surveyId, question.Name,
                                                                              language, options.Language, filter));
                    else
                    {
                        // A question with two or more variables and no multi-mention variable also
                        // gets a combined table named {question}_DETAILS; a single variable takes
                        // that name for its own details table instead, so names do not clash
                        // within one question.
                        var hasMentionVariables = variables.FirstOrDefault(x => x.Type == (byte)VariableType.MultiMention) != null;
                        if (variables.Count() > 1 && !hasMentionVariables)
                            dataSet.Tables.Add(this.GenerateMultipleDiscreteVariableResult(clientId, surveyId, question.Name, variableIds, language, options.Language, filter));

                        foreach (var variable in variables)
                        {
                            // With one variable the details table is Q1_DETAILS; with several each
                            // is named like Q1_Age_DETAILS from the variable's name, keeping them
                            // apart from the combined table.
                            var detailsTableName = variables.Count() == 1
                                                       ? string.Format("{0}_DETAILS", question.Name)
                                                       : string.Format("{0}_{1}_DETAILS", question.Name, variable.Name);

                            // && binds tighter than ||, so a continuous table is built for a
                            // continuous variable outside a WebSlider question, or for a score
                            // variable inside a NumericTextBox question; every other variable that
                            // is not open-end gets a discrete frequency table, optionally with
                            // choice codes.
                            if (variable.Type == (byte)VariableType.Continuous && question.Type != (byte)QuestionType.WebSlider || variable.Type == (byte)VariableType.Score && question.Type == (byte)QuestionType.NumericTextBox)
                                dataSet.Tables.Add(this.GenerateContinuousVariableResult(clientId, surveyId, detailsTableName, variable.Id, language, options.Language, filter));
                            else if (variable.Type != (byte)VariableType.OpenEnd)
                                dataSet.Tables.Add(this.GenerateDiscreteVariableResult(clientId, surveyId, detailsTableName, variable.Id, language, options.Language, filter, options.ShowChoiceCodes));
                            // Net Promoter Score questions add one more table per variable, named
                            // {question}_{variable}_NPS, alongside its details table.
                            if (question.Type == (byte)QuestionType.NetPromoterScore)
                            {
                                dataSet.Tables.Add(this.GenerateNetPromoterVariableResult(clientId, surveyId, string.Format("{0}_{1}_NPS", question.Name, variable.Name), variable.Name, language, options.Language, filter, timeZoneInfo));
                            }
                        }
                    }
                }
            }

            return dataSet;
        }

        /// <summary>
        /// Writes one row per variable with its case and answer counts, mean, variance, standard
        /// deviation, minimum and maximum.
        /// </summary>
        private DataTable GenerateQuestionStatResult(int clientId, int surveyId, string questionName, string variableIds, string language, ReportFilter filter)
        {
            var table = new DataTable(string.Format("{0}_STATS", questionName));

            table.Columns.AddRange(new[]
            {
                new DataColumn("Variable"),
                new DataColumn("CaseFrequencies"),
                new DataColumn("AnswerFrequencies"),
                new DataColumn("Mean"),
                new DataColumn("Variance"),
                new DataColumn("StdDev"),
                new DataColumn("MinValue"),
                new DataColumn("MaxValue")
            });

            table.Rows.Add(new object[] { string.Empty, Labels["CaseFrequencies"], Labels["AnswerFrequencies"], Labels["Mean"], Labels["Variance"], Labels["StdDev"], Labels["MinValue"], Labels["MaxValue"] });

            // Each statistic is rounded to two decimals and turned into text so a column can hold
            // numbers next to the not-applicable caption used when a value is null.
            foreach (var variableStatistics in DataContext.Current.Analyze.GetVariableStatistics(surveyId, language, filter, variableIds))
            {
                table.Rows.Add(new object[]
                {
                    variableStatistics.VariableName,
                    variableStatistics.CaseFrequencies,
                    variableStatistics.AnswerFrequencies,
                    variableStatistics.Mean.HasValue ? Math.Round(variableStatistics.Mean.Value, 2).ToString() : Labels["NotApplicable"],
                    variableStatistics.Variance.HasValue ? Math.Round(variableStatistics.Variance.Value, 2).ToString() : Labels["NotApplicable"],
                    variableStatistics.StdDev.HasValue ? Math.Round(variableStatistics.StdDev.Value, 2).ToString() : Labels["NotApplicable"],
                    variableStatistics.MinValue.HasValue ? Math.Round(variableStatistics.MinValue.Value, 2).ToString() : Labels["NotApplicable"],
                    variableStatistics.MaxValue.HasValue ? Math.Round(variableStatistics.MaxValue.Value, 2).ToString() : Labels["NotApplicable"]
                });
            }

            return table;
        }

        /// <summary>
        /// Frequency table of the answers of one continuous variable, ending with a running
        /// cumulative percentage.
        /// </summary>
        private DataTable GenerateContinuousVariableResult(int clientId, int surveyId, string tableName, int variableId, string language, string configLanguage, ReportFilter filter)
        {
            var table = new DataTable(tableName);

            table.Columns.AddRange(new[]
                {
                    new DataColumn("Answer"),
                    new DataColumn("Frequency"),
                    new DataColumn("Percentage"),
                    new DataColumn("CumulativePercentage")
                });

            table.Rows.Add(new object[] { Labels["Answer"], Labels["Frequency"], Labels["Percentage"], Labels["CumulativePercentage"] });

            // Running sum of percentages across the rows of this table only.
            double cumulated = 0;

            var details = DataContext.Current.Analyze.GetContinousVariableAnswerDetail(surveyId, language, filter, variableId);
            foreach (var item in details)
            {
                // The sum grows on every row but the shown value is capped at 100: percentages 40,
                // 35 and 30 give cumulative cells 40, 75 and 100 rather than 105.
                table.Rows.Add(new object[] { item.Answer, item.Frequency, Math.Round(item.Percent, 2), Math.Round(Math.Min(cumulated += item.Percent, 100), 2) });
            }

            return table;
        }

        /// <summary>
        /// Frequency table for one discrete variable, giving each choice's share of cases and its
        /// share of responses.
        /// </summary>
        private DataTable GenerateDiscreteVariableResult(int clientId, int surveyId, string tableName, int variableId, string language, string configLanguage, ReportFilter filter, bool ShowChoiceCodes)
        {
            var table = new DataTable(tableName);

            table.Columns.AddRange(new[]
                {
                    new DataColumn("Answer"),
                    new DataColumn("Frequency"),
                    new DataColumn("CasesPercentage"),
                    new DataColumn("ResponsesPercentage")
                });

            table.Rows.Add(new object[] { Labels["Answer"], Labels["Frequency"], Labels["CasesPercentage"], Labels["ResponsesPercentage"] });

            var infos = DataContext.Current.Analyze.GetDiscreteVariableResultDetails(surveyId, language, filter, variableId);
            foreach (var item in infos)
            {
                // With ShowChoiceCodes the answer reads like Yes (1), choice text then code in
                // parentheses; otherwise only the text.
                var answer = ShowChoiceCodes ? $"{item.ChoiceText} ({item.ChoiceCode})" : item.ChoiceText;
                table.Rows.Add(new object[] { answer, item.Frequency, Math.Round(item.RespondentsPercent, 2), Math.Round(item.ResponsesPercent, 2) });
            }

            return table;
        }

        /// <summary>
        /// Two-row table for one NPS variable, with captions taken from the resource class instead
        /// of the Labels dictionary, then the score and the count and percentage of detractors,
        /// promoters and neutrals.
        /// </summary>
        private DataTable GenerateNetPromoterVariableResult(int clientId, int surveyId, string tableName, string variableName, string language, string configLanguage, ReportFilter filter, TimeZoneInfo timeZoneInfo)
        {
            var table = new DataTable(tableName);

            table.Columns.AddRange(new[]
                {
                    new DataColumn("NPS"),
                    new DataColumn("Detractors"),
                    new DataColumn("PercentageDetractors"),
                    new DataColumn("Promoters"),
                    new DataColumn("PercentagePromoters"),
                    new DataColumn("Neutrals"),
                    new DataColumn("PercentageNeutrals")
                });

            table.Rows.Add(new object[] { Evsano.Resources.Labels.NetPromoterScore, Evsano.Resources.Labels.Detractors, Evsano.Resources.Labels.Percentage, Evsano.Resources.Labels.Promoters, Evsano.Resources.Labels.Percentage, Evsano.Resources.Labels.Neutrals, Evsano.Resources.Labels.Percentage });

            var result = DataContext.Current.Analyze.GetNetPromoterScore(surveyId, variableName, filter, timeZoneInfo);
            table.Rows.Add(new object[] { result.Score, result.TotalDetractors, Math.Round(result.PercentageOfDetractors, 2), result.TotalPromoters, Math.Round(result.PercentageOfPromoters, 2), result.TotalNeutrals, Math.Round(result.PercentageOfNeutral, 2) });

            return table;
        }

        /// <summary>
        /// Ranking table in the order GetRankingDetails returns its items.
        /// </summary>
        private DataTable GenerateRankingQuestionResult(int clientId, int surveyId, string questionName, string language, string configLanguage, ReportFilter filter)
        {
            var table = new DataTable(string.Format("{0}_DETAILS", questionName));

            table.Columns.AddRange(new[]
                {
                    new DataColumn("Position"),
                    new DataColumn("Element"),
                    new DataColumn("AvgRanking"),
                    new DataColumn("Responses")
                });

            // The second caption comes from the dictionary key Choice{0}, which is used only as a
            // key here and is never passed to string.Format.
            table.Rows.Add(new object[] { Labels["Rank"], Labels["Choice{0}"], Labels["AvgRanking"], Labels["NbOfResponses"] });

            // Position is a 1-based counter incremented per row, not a value from the query.
            int i = 0;
            foreach (var item in DataContext.Current.Analyze.GetRankingDetails(surveyId, language, filter, questionName))
                table.Rows.Add(new object[] { i += 1, item.ChoiceText, Math.Round(item.AverageRanking, 2), item.Responses });

            return table;
        }

        /// <summary>
        /// Pivots a raw DataTable of hit counts into a count column and a percentage column per
        /// choice; a null or empty result returns a named table with no columns.
        /// </summary>
        private DataTable GenerateMultipleDiscreteVariableResult(int clientId, int surveyId, string questionName, string variableIds, string language, string configLanguage, ReportFilter filter)
        {
            var table = new DataTable(string.Format("{0}_DETAILS", questionName));
            // Shape as read below: column 0 holds the base count, column 1 the row text, and each
            // later column the hits for one choice.
            var details = DataContext.Current.Analyze.GetMultipleDiscreteAnswersDetails(surveyId, language, filter, variableIds);
            if (details != null && details.Rows.Count > 0)
            {
                int i = 0;
                var columns = new List<string>();
                var titles = new List<string>();
                // i walks the source columns: 0 is skipped, 1 adds RowText, and each i of 2 or
                // more adds Choice{i} and ChoicePercentage{i}; after the loop i equals the source
                // column count, which the row loop uses as its bound.
                foreach (DataColumn col in details.Columns)
                {
                    if (i > 0)
                    {
                        if (i == 1)
                        {
                            table.Columns.Add(new DataColumn("RowText"));
                            columns.Add(string.Empty);
                            titles.Add(string.Empty);
                        }
                        else
                        {
                            table.Columns.AddRange(new[]
                                {
                                    new DataColumn(string.Format("Choice{0}", i)),
                                    new DataColumn(string.Format("ChoicePercentage{0}", i))
                                });
                            titles.AddRange(new[] { Labels["Responses"], Labels["CasesPercentage"] });
                            columns.AddRange(new[] { col.ColumnName, string.Empty });
                        }
                    }
                    i++;
                }

                // Two caption rows: the first puts each source column name above its count column,
                // the second the Responses and CasesPercentage captions.
                table.Rows.Add(columns.ToArray());
                table.Rows.Add(titles.ToArray());

                foreach (DataRow row in details.Rows)
                {
                    var items = new List<string>();
                    items.Add(row.ItemArray[1].ToString());
                    // The base is at least 1, so a zero base divides by 1 instead of 0.
                    var knownH = Math.Max(Convert.ToDouble(row[0].ToString()), 1);
                    // For a row with base 40, text Row A and hits 10 and 30, the output is Row A,
                    // 10, 25, 30, 75; each percentage is rounded to two decimals and capped at
                    // 100.
                    for (int j = 2; j != i; j++)
                    {
                        var convertedHit = row.ItemArray[j].ToString();
                        var percentage = (Convert.ToDouble(convertedHit) / knownH) * 100;
                        items.AddRange(new[] { convertedHit, Math.Min(Math.Round(percentage, 2), 100).ToString() });
                    }

                    table.Rows.Add(items.ToArray());
                }
            }
            
            return table;
        }
    
        /// <summary>
        /// Rebuilds the Labels dictionary for one export; most captions come from the resource
        /// class, but the two percentage captions are translated explicitly for the requested
        /// language.
        /// </summary>
        private void SetQuickResultsLabels(string language)
        {

            Labels = new Dictionary<string, string>() {
                { "NotApplicable", Evsano.Resources.Labels.NotAvailable },
                { "AnswerFrequencies", Evsano.Resources.Labels.TotalResponses },
                { "Mean", Evsano.Resources.Labels.Mean },
                { "Variance", Evsano.Resources.Labels.Variance },
                { "StdDev", Evsano.Resources.Labels.StandardDeviation },
                { "MinValue", Evsano.Resources.Labels.MinValue },
                { "MaxValue", Evsano.Resources.Labels.MaxValue },
                { "Answer", Evsano.Resources.Labels.Answer },
                { "Frequency", Evsano.Resources.Labels.Frequency },
                { "Percentage", Evsano.Resources.Labels.Percentage },
                { "CumulativePercentage", Evsano.Resources.Labels.CumulativePercentage },
                { "Rank", Evsano.Resources.Labels.Rank },
                { "Choice{0}", Evsano.Resources.Labels.Choice },
                { "AvgRanking", Evsano.Resources.Labels.AverageRanking },
                { "NbOfResponses", Evsano.Resources.Labels.NbOfResponses },
                { "Position", Evsano.Resources.Labels.Position },
                { "Element", Evsano.Resources.Labels.Element },
                { "Responses", Evsano.Resources.Labels.Responses },
                { "CasesPercentage", Torrira.StateManagement.ApplicationInformation.ResourceManager.Translate("Column_CasesPercentage",language) },
                { "ResponsesPercentage", Torrira.StateManagement.ApplicationInformation.ResourceManager.Translate("Column_ResponsesPercentage",language) },
                { "CaseFrequencies", Evsano.Resources.Labels.TotalCases }
            };
        }

        #endregion Quick Results

        #region Offline

        /// <summary>
        /// Exports the offline survey status.
        /// </summary>
        /// <param name="clientId">The client identifier.</param>
        /// <param name="surveyId">The survey identifier.</param>
        /// <param name="language">The language.</param>
        /// <param name="timeZoneInfo">The time zone information.</param>
        /// <param name="filter">The filter.</param>
        /// <returns></returns>
        public DataSet ExportOfflineActivity(int clientId, int surveyId, string language, TimeZoneInfo timeZoneInfo, ReportFilter filter)
        {
            // Three sections in this order: summary, per-day tracking and per-user tracking, each
            // queried with the same filter.
            var dataSet = new DataSet("OfflineActivity");

            dataSet.Tables.Add(this.GenerateOfflineActivitySummary(clientId, surveyId, language, filter));
            dataSet.Tables.Add(this.GenerateOfflineDailyTracking(clientId, surveyId, timeZoneInfo, filter));
            dataSet.Tables.Add(this.GenerateOfflineUserTracking(clientId, surveyId, timeZoneInfo, filter));

            return dataSet;
        }

        /// <summary>
        /// Generates the offline activity summary.
        /// </summary>
        /// <param name="clientId">The client identifier.</param>
        /// <param name="surveyId">The survey identifier.</param>
        /// <param name="language">The language.</param>
        /// <param name="filter">The filter.</param>
        /// <returns></returns>
        private DataTable GenerateOfflineActivitySummary(int clientId, int surveyId, string language, ReportFilter filter)
        {
            // Sixteen columns: a caption row followed by a single value row.
            var table = new DataTable("Summary");
            table.Columns.AddRange(new[]
                {
                    new DataColumn("TotalSample"),
                    new DataColumn("CompletedObjective"),
                    new DataColumn("RemainingObjective"),
                    new DataColumn("StartDate"),
                    new DataColumn("EndDate"),
                    new DataColumn("TotalDays"),
                    new DataColumn("NumberOfCasesClientDevices"),
                    new DataColumn("NumberOfCasesNotDispatched"),
                    new DataColumn("ReceivedCases"),
                    new DataColumn("CompletedCases"),
                    new DataColumn("AvgCompletionTime"),
                    new DataColumn("NumberOfUsers"),
                    new DataColumn("CompletionRate"),
                    new DataColumn("AvgCompletedUser"),
                    new DataColumn("AvgCompletedDay"),
                    new DataColumn("AvgCompletedHour")

                });

            table.Rows.Add(new[]
            {
                Evsano.Resources.Labels.TotalSample,
                Evsano.Resources.Labels.SurveyObjective,
                Evsano.Resources.Labels.RemainingObjective,
                Evsano.Resources.Labels.FirstInterview,
                Evsano.Resources.Labels.LastInterview,
                Evsano.Resources.Labels.InterviewDays,
                Evsano.Resources.Labels.NumberOfCasesClientDevices,
                Evsano.Resources.Labels.NumberOfCasesOnServer,
                Evsano.Resources.Labels.ReceivedCases,
                Evsano.Resources.Labels.CompletedCases,
                Evsano.Resources.Labels.AvgCompletionTime,
                Evsano.Resources.Labels.NumberOfMobileOfflineUsers,
                Evsano.Resources.Labels.CompletionRate,
                Evsano.Resources.Labels.AvgCompletedUser,
                Evsano.Resources.Labels.AvgCompletedDay,
                Evsano.Resources.Labels.AvgCompletedHour
            });

            // A null summary is replaced by a default OfflineSummaryInfo, so the value row still
            // renders with that object's default values.
            OfflineSummaryInfo info = DataContext.Current.Analyze.GetOfflineSummaryNumbers(surveyId, filter)
                                      ?? new OfflineSummaryInfo();
            // Remaining objective is clamped at 0 (objective 100 with 30 completed gives 70, with
            // 120 completed gives 0) and TotalDays is truncated, so 3.9 days shows 3.
            // AvgCompletionTime is in seconds and shown as a clock time, 3725 giving 01:02:05;
            // only the time of day is kept, so a day or more wraps around. A null completion rate
            // shows 0.
            table.Rows.Add(
                new object[]
                    {
                        info.TotalSample,
                        info.Objective,
                        info.Objective - info.Completed < 0 ? 0 : info.Objective - info.Completed,
                        info.StartDate.ToShortDateString(),
                        info.EndDate.ToShortDateString(),
                        (int)(info.EndDate - info.StartDate).TotalDays,
                        info.NumberOfCasesOnDevice,
                        info.NumberOfNotDispatchedAppointments,
                        info.ReceivedCases,
                        info.Completed,
                        new DateTime().AddSeconds(info.AvgCompletionTime).ToString("HH:mm:ss"),
                        info.UserCount,
                        info.CompletionRate.HasValue ? Math.Round((decimal) info.CompletionRate, 2) : 0,
                        info.AvgCompletedPerUser,
                        info.AvgCompletedPerDay,
                        info.AvgCompletedPerHour
                    });

            return table;
        }

        /// <summary>
        /// Generates the offline daily tracking.
        /// </summary>
        /// <param name="clientId">The client identifier.</param>
        /// <param name="surveyId">The survey identifier.</param>
        /// <param name="timeZoneInfo">The time zone information.</param>
        /// <param name="filter">The filter.</param>
        /// <returns></returns>
        private DataTable GenerateOfflineDailyTracking(int clientId, int surveyId, TimeZoneInfo timeZoneInfo,
                                                       ReportFilter filter)
        {
            // One row per day returned by GetOfflineDailyTrackingData after the caption row.
            var table = new DataTable("OfflineDailyTracking");

            table.Columns.AddRange(new[]
                {
                    new DataColumn("Date"),
                    new DataColumn("ReceivedCases"),
                    new DataColumn("Appointments"),
                    new DataColumn("CompletedCases"),
                    new DataColumn("AvgCompletedHour"),
                    new DataColumn("ToDo")
                });

            table.Rows.Add(new[]
            {
                Evsano.Resources.Labels.Date,
                Evsano.Resources.Labels.ReceivedCases,
                Evsano.Resources.Labels.Appointments,
                Evsano.Resources.Labels.Completed,
                Evsano.Resources.Labels.AvgCompletedHour,
                Evsano.Resources.Labels.ToDo
            });

            var dailyTrackingData = DataContext.Current.Analyze.GetOfflineDailyTrackingData(surveyId, filter, timeZoneInfo);
            // Dates use the current culture's short date pattern, and the average completed per
            // hour is rounded to two decimals.
            foreach (var item in dailyTrackingData)
                table.Rows.Add(new object[]
                    {
                        item.Date.ToShortDateString(),
                        item.ReceivedCases,
                        item.Appointments,
                        item.Completed,
                        Math.Round(item.AvgCompletedHours, 2),
                        item.ToDo
                    });

            return table;
        }

        /// <summary>
        /// Generates the offline user tracking.
        /// </summary>
        /// <param name="clientId">The client identifier.</param>
        /// <param name="surveyId">The survey identifier.</param>
        /// <param name="timeZoneInfo">The time zone information.</param>
        /// <param name="filter">The filter.</param>
        /// <returns></returns>
        private DataTable GenerateOfflineUserTracking(int clientId, int surveyId, TimeZoneInfo timeZoneInfo, ReportFilter filter)
        {
            // One row per interviewer from GetOfflineUserTrackingData after the caption row.
            var table = new DataTable("OfflineUserTracking");

            table.Columns.AddRange(new[]
                {
                    new DataColumn("User"),
                    new DataColumn("ReceivedCases"),
                    new DataColumn("Appointments"),
                    new DataColumn("CompletedCases"),
                    new DataColumn("AvgCompletionTime"),
                    new DataColumn("AvgCompletedHour"),
                    new DataColumn("AvgCompletedDay")
                });

            table.Rows.Add(new[]
            {
                Evsano.Resources.Labels.Users,
                Evsano.Resources.Labels.ReceivedCases,
                Evsano.Resources.Labels.Appointments,
                Evsano.Resources.Labels.Completed,
                Evsano.Resources.Labels.AvgCompletionTime,
                Evsano.Resources.Labels.AvgCompletedHour,
                Evsano.Resources.Labels.AvgCompletedDay
            });

            var trackingData = DataContext.Current.Analyze.GetOfflineUserTrackingData(surveyId, timeZoneInfo, filter);
            // A null average completion time counts as 0 seconds and shows 00:00:00; other values
            // are formatted as a clock time like in the summary.
            foreach (var item in trackingData)
                table.Rows.Add(new object[]
                    {
                        item.UserName,
                        item.ReceivedCases,
                        item.Appointments,
                        item.Completed,
                        new DateTime().AddSeconds(item.AvgCompletionTime ?? 0).ToString("HH:mm:ss"),
                        item.AvgCompletedPerHour,
                        item.AvgCompletedPerDay
                    });

            return table;
        }

        #endregion Offline

        #region Panel Management

        /// <summary>
        /// Exports the panel importation report.
        /// </summary>
        /// <param name="panelistImport">The panelist import.</param>
        /// <param name="language">The language.</param>
        /// <param name="timeZone">The time zone.</param>
        /// <returns></returns>
        public DataSet ExportPanelImportationReport(PanelistImportDTO panelistImport, string language, TimeZoneInfo timeZone)
        {
            // Two sections for an import: its metadata summary, then the counts read from its JSON
            // summary.
            var dataSet = new DataSet("PanelImportationOutcome");

            dataSet.Tables.Add(GeneratePanelImportationSummary(panelistImport, language, timeZone));
            dataSet.Tables.Add(GeneratePanelImportationStatistics(panelistImport, language));

            return dataSet;
        }

        /// <summary>
        /// Rebuilds the summary from the facade and adds one table per panelist status (valid,
        /// error, file duplicate, panel duplicate), each sorted by the column and direction held in
        /// the matching validation DTO fields; only the error table is built with showErrors set.
        /// </summary>
        public DataSet ExportPanelValidationReport(PanelFacade panelFacade, int importationId, PanelValidationDTO validationDTO, string language, bool canReadPII, TimeZoneInfo timeZone)
        {
            var dataSet = new DataSet("PanelImportationOutcome");

            dataSet.Tables.Add(GeneratePanelImportationSummary(panelFacade.GetPanelistImportDetails(importationId), language, timeZone));
            dataSet.Tables.Add(GeneratePanelValidationTable("ImportationNoErrors",
                                                            panelFacade.GetImportedPanelistsDTOs(importationId, PanelistStatus.Valid,
                                                                                                 validationDTO.ValidSortColumn,
                                                                                                 validationDTO.ValidSortAscending), language,
                                                                                                 canReadPII: canReadPII));
            dataSet.Tables.Add(GeneratePanelValidationTable("ImportationWithErrors",
                                                            panelFacade.GetImportedPanelistsDTOs(importationId, PanelistStatus.Error,
                                                                                                 validationDTO.ErrorsSortColumn,
                                                                                                 validationDTO.ErrorsSortAscending), language, true, canReadPII));
            dataSet.Tables.Add(GeneratePanelValidationTable("ImportationFileDuplicate",
                                                            panelFacade.GetImportedPanelistsDTOs(importationId, PanelistStatus.FileDuplicate,
                                                                                                 validationDTO.FileDuplicateSortColumn,
                                                                                                 validationDTO.FileDuplicateSortAscending), language, canReadPII:canReadPII));
            dataSet.Tables.Add(GeneratePanelValidationTable("ImportationPanelDuplicate",
                                                            panelFacade.GetImportedPanelistsDTOs(importationId, PanelistStatus.PanelDuplicate,
                                                                                                 validationDTO.PanelDuplicateSortColumn,
                                                                                                 validationDTO.PanelDuplicateSortAscending), language, canReadPII: canReadPII));

            return dataSet;
        }

        /// <summary>
        /// Name/value table of the import's metadata; CreatedOn and ModifiedOn are taken as UTC and
        /// converted to the given time zone, and the status name is used as a translation key.
        /// </summary>
        private DataTable GeneratePanelImportationSummary(PanelistImportDTO panelistImport, string language, TimeZoneInfo timeZone)
        {
            var table = new DataTable("ImportationSummary");

            table.Columns.AddRange(new[]
                {
                    new DataColumn("Name"),
                    new DataColumn("Value")
                });

            table.Rows.Add(new object[] { Evsano.Resources.Labels.ImportationId, panelistImport.Id });
            table.Rows.Add(new object[] { Evsano.Resources.Labels.Filename, panelistImport.Filename });
            table.Rows.Add(new object[] { Evsano.Resources.Labels.ImportedBy, panelistImport.CreatedBy });
            table.Rows.Add(new object[] { Evsano.Resources.Labels.ImportedOn, TimeZoneInfo.ConvertTimeFromUtc(panelistImport.CreatedOn, timeZone) });
            table.Rows.Add(new object[] { Evsano.Resources.Labels.LastModifiedBy, panelistImport.ModifiedBy });
            table.Rows.Add(new object[] { Evsano.Resources.Labels.LastModifiedOn, TimeZoneInfo.ConvertTimeFromUtc(panelistImport.ModifiedOn, timeZone) });
            table.Rows.Add(new object[] { Evsano.Resources.Labels.Group, panelistImport.Group });
            table.Rows.Add(new object[] { Evsano.Resources.Labels.Size, panelistImport.Size.ToString() });
            table.Rows.Add(new object[] { Evsano.Resources.Labels.Status, Torrira.StateManagement.ApplicationInformation.ResourceManager.Translate(panelistImport.StatusName, language) });
            
            return table;
        }

        /// <summary>
        /// One row per imported panelist with email, names, translated resolution and, when
        /// showErrors is set, translated error messages; with canReadPII false the email, both
        /// names and the error cell show the secure placeholder.
        /// </summary>
        private DataTable GeneratePanelValidationTable(string tableName, IEnumerable<ImportedPanelistDTO> panelists, string language, bool showErrors = false, bool canReadPII = true)
        {
            var table = new DataTable(tableName);

            table.Columns.AddRange(new[]
                {
                    new DataColumn("Email"),
                    new DataColumn("FirstName"),
                    new DataColumn("LastName"),
                    new DataColumn("ImportStatus"),
                    new DataColumn("Error")
                });

            table.Rows.Add(new object[]
                {
                    Evsano.Resources.Labels.Email,
                    Evsano.Resources.Labels.FirstName,
                    Evsano.Resources.Labels.LastName,
                    Evsano.Resources.Labels.ImportStatus,
                    showErrors ? Evsano.Resources.Labels.Error : string.Empty
                });
            
            // Reassigned for every panelist before it is written, so no value carries over from
            // the previous row.
            var errors = string.Empty;
            char[] splitRule = { ',' };
            var securePlaceholder = Evsano.Resources.Labels.SecurePlaceholder;

            foreach (var item in panelists)
            {
                // Errors are a comma list of keys: " ErrA, ErrB" splits into ErrA and ErrB with
                // empty entries dropped, each is trimmed, translated and the results joined again
                // with commas.
                errors = showErrors && !string.IsNullOrEmpty(item.Errors) ? string.Join(",", item.Errors.Split(splitRule, StringSplitOptions.RemoveEmptyEntries).Select(x => Torrira.StateManagement.ApplicationInformation.ResourceManager.Translate(x.Trim(), language))) : string.Empty;
                //Mask PII data if user is not authorized (Mask the values of Emails, Firstname, LastName and Errors of ImportedPanelist in the report)
                if (!canReadPII)
                {
                    // Masking assigns the placeholder to the enumerated objects' own properties,
                    // not only to the row values written below.
                    item.Email = securePlaceholder;
                    item.FirstName = securePlaceholder;
                    item.LastName = securePlaceholder;
                    errors = securePlaceholder;
                }
                table.Rows.Add(new object[]
                    {
                        item.Email,
                        item.FirstName,
                        item.LastName,
                        Torrira.StateManagement.ApplicationInformation.ResourceManager.Translate("ImportedPanelistResolutionType_" + item.Resolution, language),
                        errors
                    });
            }
            
            return table;
        }

        /// <summary>
        /// Name/value counts built from the import's JSON Summary; a Summary that deserializes to
        /// null is replaced by a default summary whose counts are its defaults.
        /// </summary>
        private DataTable GeneratePanelImportationStatistics(PanelistImportDTO panelistImport, string language)
        {
            var table = new DataTable("ImportationStatistics");

            table.Columns.AddRange(new[]
                                       {
                                           new DataColumn("Name"),
                                           new DataColumn("Value")
                                       });
            
            // The total row uses the import's Size, not a count from the summary.
            table.Rows.Add(new object[] { Torrira.StateManagement.ApplicationInformation.ResourceManager.Translate("PanelImportReport_Total", language), panelistImport.Size });

            var summary = JsonConvert.DeserializeObject<PanelImportSummaryDTO>(panelistImport.Summary) ??
                          new PanelImportSummaryDTO();

            table.Rows.Add(new object[] { Torrira.StateManagement.ApplicationInformation.ResourceManager.Translate("PanelImportReport_CreatedPanelists", language), summary.CreatedPanelistsCount });
            table.Rows.Add(new object[] { Torrira.StateManagement.ApplicationInformation.ResourceManager.Translate("PanelImportReport_MergedPanelists", language), summary.MergedPanelistsCount });

            // One row per import column; the translated template is passed to string.Format, where
            // {0} receives the column's name.
            foreach (var item in summary.ImportColumns)
                table.Rows.Add(new object[] { string.Format(Torrira.StateManagement.ApplicationInformation.ResourceManager.Translate("##PanelImportReport_Item##", language), item.Name), item.Count.ToString() });
            
            table.Rows.Add(new object[] { Torrira.StateManagement.ApplicationInformation.ResourceManager.Translate("PanelImportReport_NoDuplicate", language), summary.NoDuplicateCount });
            table.Rows.Add(new object[] { Torrira.StateManagement.ApplicationInformation.ResourceManager.Translate("PanelImportReport_DuplicateInFileIdentified", language), summary.FileDuplicatesIdentifiedCount });
            table.Rows.Add(new object[] { Torrira.StateManagement.ApplicationInformation.ResourceManager.Translate("PanelImportReport_DuplicateInFileSuspected", language), summary.FileDuplicatesSuspectedCount });
            // The final duplicate counts go through ImportationDuplicateFinalCount so a null count
            // shows the not-available caption.
            table.Rows.Add(new object[] { Torrira.StateManagement.ApplicationInformation.ResourceManager.Translate("PanelImportReport_DuplicateInFileFinal", language), ImportationDuplicateFinalCount(summary.FileDuplicatesFinalCount, language) });
            table.Rows.Add(new object[] { Torrira.StateManagement.ApplicationInformation.ResourceManager.Translate("PanelImportReport_DuplicateInPanelIdentified", language), summary.FileDuplicatesIdentifiedCount });
            table.Rows.Add(new object[] { Torrira.StateManagement.ApplicationInformation.ResourceManager.Translate("PanelImportReport_DuplicateInPanelSuspected", language), summary.FileDuplicatesSuspectedCount });
            table.Rows.Add(new object[] { Torrira.StateManagement.ApplicationInformation.ResourceManager.Translate("PanelImportReport_DuplicateInPanelFinal", language), ImportationDuplicateFinalCount(summary.FileDuplicatesFinalCount, language) });

            return table;
        }

        /// <summary>
        /// Turns a nullable count into text: null gives the NotAvailable caption and 5 gives "5".
        /// </summary>
        public string ImportationDuplicateFinalCount(int? item, string language)
        {
            if (!item.HasValue)
                return Evsano.Resources.Labels.NotAvailable;
            return item.Value.ToString();
        }
        #endregion Panel Management

        #region Export to CSV or XLS

        /// <summary>
        /// Exports to excel.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <param name="excelConfig">The excel configuration.</param>
        /// <returns></returns>
        public Workbook ExportExcel<T>(DataTableResultDTO result, ExcelExportConfig excelConfig)
        {
            #region Initialization
            // Activate the license.
            new License().SetLicense("Aspose.Cells.lic");

            // Create a workbook.
            Workbook book = new Workbook();
            // Builds a single-sheet workbook after activating the Aspose.Cells license from a file
            // of that name; the first sheet gets the configured sheet name.
            Worksheet sheet = book.Worksheets[0];

            sheet.Name = excelConfig.SheetName;
            sheet.AutoFitColumns();

            // A null LabelPrefix defaults to the sheet name; this writes into the passed
            // configuration, and GetColumnTitle later builds resource keys as
            // {LabelPrefix}_{column}.
            if (excelConfig.LabelPrefix == null)
            {
                excelConfig.LabelPrefix = excelConfig.SheetName;
            }

            // Rows are cast to T lazily, so an element of another type makes the enumeration below
            // throw InvalidCastException.
            var data = result.Data.Cast<T>();
            var finalColumns = excelConfig.Columns;

            // For CSV a fixed column list for the DTO type replaces the configured columns; types
            // without such a list get an empty array and keep the configured ones.
            if (excelConfig.IsCSV)
            {
                var extraColumns = GetAllColumnsForCSV<T>(typeof(T), excelConfig.ExportExtraColumns);

                if (extraColumns.Length > 0)
                {
                    finalColumns = extraColumns;
                }
            }

            //Create table of columns and titles
            var table = new DataTable();

            // Every column is typed as string, and the values from GetColumnValue are stored into
            // these string columns.
            foreach (var col in finalColumns)
            {
                table.Columns.Add(col, Type.GetType("System.String"));
            }

            // Suspends notifications, index maintenance and constraints while rows are added;
            // EndLoadData below turns them back on.
            table.BeginLoadData();

            // Each cell is filled by column name through GetColumnValue, so a name matching
            // neither a property nor a generated column gives an empty string.
            foreach (var row in data)
            {
                var dataRow = table.NewRow();
                foreach (DataColumn col in table.Columns)
                {
                    dataRow[col.Ordinal] = GetColumnValue(row, col.ColumnName, excelConfig);
                }
                table.Rows.Add(dataRow);
            }

            // CSV headers are replaced by the Labels resource string for the column name when one
            // exists, otherwise the invariant name stays; spreadsheet headers are retitled later
            // in SetTitleColumns.
            if (excelConfig.IsCSV)
            {
                //Translate columns name for CSV
                foreach (DataColumn col in table.Columns)
                {
                    var colName = Evsano.Resources.Labels.ResourceManager.GetString(col.ColumnName);

                    if (!string.IsNullOrEmpty(colName))
                    {
                        col.ColumnName = colName;
                    }                   
                }
            }

            table.EndLoadData();
            // With IsFieldNameShown the column names go to row 0 and data starts at row 1, which
            // lets SetTitleColumns read the names back from row 0.
            var importOption = new ImportTableOptions() { IsFieldNameShown = true };

            sheet.Cells.ImportData(table, 0, 0, importOption);
            #endregion Initialization

            // Only spreadsheets get a restyled and retitled header row; CSV keeps the names
            // written above.
            if (!excelConfig.IsCSV)
            {
                SetTitleColumns(data, excelConfig, sheet);
            }

            return book;
        }

        /// <summary>
        /// Sets the title columns.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="data">The data.</param>
        /// <param name="excelConfig">The excel configuration.</param>
        /// <param name="sheet">The sheet.</param>
        private void SetTitleColumns<T>(IEnumerable<T> data, ExcelExportConfig excelConfig, Worksheet sheet)
        {
            // Replaces each header cell in row 0 with a styled caption, relying on ExportExcel
            // having written the invariant column names there first.
            var styleSystemColumn = GetHeaderStyle();
            Dictionary<string, string> dicVarTitles = null;

            // For browse-respondent data the first row's variable names become captions for the
            // Variable0 to Variable9 columns; other types use resource titles only.
            if (data.GetType().GenericTypeArguments.Any(x => x.Name.Equals("BrowseRespondentDTO")) && data.Any())
                dicVarTitles = GetVariablesTitles(data.Cast<BrowseRespondentDTO>().FirstOrDefault());

            for (int i = 0; i < excelConfig.Columns.Length; i++)
            {
                var colCell = sheet.Cells[0, i];
                //System Default Columns
                colCell.SetStyle(styleSystemColumn);
                // The cell's current text is the invariant column name; a variable caption wins
                // when one exists, otherwise the resource string for {LabelPrefix}_{name} is used,
                // which is null when no such resource exists.
                var colName = colCell.GetStringValue(CellValueFormatStrategy.None);
                colCell.Value = (dicVarTitles != null && dicVarTitles.ContainsKey(colName)) ? dicVarTitles[colName] : GetColumnTitle(excelConfig.LabelPrefix, colName);
            }


        }

        /// <summary>
        /// Gets the header style.
        /// </summary>
        /// <returns></returns>
        private Style GetHeaderStyle()
        {
            // White text on a solid steel-blue fill, applied to every header cell.
            var style = new Workbook().CreateStyle();
            style.Font.Color = System.Drawing.Color.White;
            style.Pattern = BackgroundType.Solid;
            style.ForegroundColor = System.Drawing.Color.SteelBlue;

            return style;
        }

        /// <summary>
        /// Gets the column title.
        /// </summary>
        /// <param name="sheetName">Name of the sheet.</param>
        /// <param name="colName">Name of the col.</param>
        /// <returns></returns>
        private string GetColumnTitle(string sheetName, string colName)
        {
            // Builds the key from prefix and column, so prefix Projects and column Status look up
            // Projects_Status in the Types resources; ResourceManager.GetString returns null for a
            // missing key.
            return Evsano.Resources.Types.ResourceManager.GetString(string.Format("{0}_{1}", sheetName, colName));
        }

        /// <summary>
        /// Gets the column value.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="objectDTO">The object dto.</param>
        /// <param name="colName">Name of the col.</param>
        /// <param name="excelConfig">The excel configuration.</param>
        /// <returns></returns>
        private object GetColumnValue<T>(T objectDTO, string colName, ExcelExportConfig excelConfig)
        {
            // Reads the property by name from the row's runtime type; a name with no property is
            // handled as a generated column.
            var prop = objectDTO.GetType().GetProperty(colName);
            var value = (object)string.Empty;

            if (prop != null)
            {
                //Convert all columns in Data Table to be string
                if (!excelConfig.IsCSV)
                {
                    var stringValue = (object)string.Empty;
                    var propertyValue = prop.GetValue(objectDTO);

                    // For spreadsheets a type-specific formatted value is preferred; null from
                    // GetFormattedColumns means no special format, so the raw property value is
                    // used.
                    if ((stringValue = GetFormattedColumns(objectDTO, colName, excelConfig.TimeZone)) != null)
                    {
                        value = stringValue;
                    }
                    else
                    {
                        value = propertyValue;
                    }
                }
                else
                {
                    // CSV writes the raw property value without any formatting.
                    value = prop.GetValue(objectDTO);
                }
            }
            else
            {
                value = GetGenerateColumnValue(objectDTO, colName);
            }
            return value;
        }

        /// <summary>
        /// Gets the value for a generate column.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="objectDTO">The object dto.</param>
        /// <param name="colName">Name of the col.</param>
        /// <returns></returns>
        private object GetGenerateColumnValue<T>(T objectDTO, string colName)
        {
            // Computes values for columns without a property; any name other than IsMultiMention
            // gives an empty string.
            var type = objectDTO.GetType();
            var value = (object)string.Empty;

            if (colName == "IsMultiMention")
            {
                // The row type must expose a MatrixLength property holding an int: 3 gives true, 1
                // or null gives false.
                var matrixLength = type.GetProperty("MatrixLength").GetValue(objectDTO);
                value = (matrixLength != null) && ((int)matrixLength > 1) ? true : false;
            }

            return value;
        }

        /// <summary>
        /// Gets the columns to export in CSV.
        /// </summary>
        /// <typeparam name="T">Typenametypepassed</typeparam>
        /// <param name="typeObj">ObjectType.</param>
        /// <param name="exportExtraColumns">to export extra columns</param>
        /// <returns>Array of columns</returns>
        private string[] GetAllColumnsForCSV<T>(Type typeObj, bool exportExtraColumns = false)
        {
            // Fixed CSV column lists by exact DTO type: 22 columns for StatisticsQuotaDTO with
            // extra columns, 13 without, and 9 for InterviewerQuotaDTO; any other type returns
            // this empty array, which ExportExcel treats as keep the configured columns.
            string[] columns = new string[0];

            if (typeObj.Equals(typeof(StatisticsQuotaDTO)))
            {
                if (exportExtraColumns)
                {
                    columns = new string[] {
                        "Position","Status","Criterion","Label","Quota","Schedule","Group","Weight","Unused",
                        "Online","Frequence","ToDo","IncrementQuestion","DefaultStatus","ValidityPeriod","SurveyStartingMonth",
                        "BreakdownTimeInterval","SampleLoadDayOfWeek","QuotaBuffer","QuotaPeriod","FrequencyPeriod","ToDoPeriod"
                    };
                }
                else
                {
                    columns = new string[] {
                        "Position","Status","Criterion","Label","Quota","Schedule","Group","Weight","Unused",
                        "Online","Frequence","ToDo","IncrementQuestion"
                    };
                }
            }
            else if (typeObj.Equals(typeof(InterviewerQuotaDTO)))
            {
                columns = new string[] {
                    "Name","Stratum","Status","Label","ProjectQuota",
                    "ProjectFrequency","ProjectTodo","InterviewerQuota","InterviewerFrequency"
                };
            }

            return columns;
        }

        /// <summary>
        /// Gets the Value of the formatted value for the field in the dto.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="objectDTO">The object dto.</param>
        /// <param name="colName">Name of the col.</param>
        /// <returns></returns>
        private object GetFormattedColumns<T>(T objectDTO, string colName, TimeZoneInfo timezone)
        {
            // Dispatches on the row's runtime type to a formatter, checking types in this order so
            // the first match wins; types with no formatter, and columns a formatter does not
            // handle, return null.
            var value = (object)null;
            
            if (objectDTO is StatisticsProjectDTO)
            {
                value = GetProjectColumnValue(objectDTO as StatisticsProjectDTO, colName, timezone);
            }
            else if (objectDTO is StatisticsQuotaDTO)
            {
                value = GetQuotaColumnValue(objectDTO as StatisticsQuotaDTO, colName);
            }
            else if (objectDTO is InterviewerQuotaDTO)
            {
                value = GetInterviewerQuotaColumnValue(objectDTO as InterviewerQuotaDTO, colName);
            }
            else if (objectDTO is RespondentDTO )
            {
                value = GetCbAssignmentColumnValue(objectDTO as RespondentDTO, colName);
            }
            else if (objectDTO is RuleDTO)
            {
                value = GetCbRuleColumnValue(objectDTO as RuleDTO, colName);
            }
            else if (objectDTO is ExtendedRuleDTO)
            {
                value = GetCbExtendedColumnValue(objectDTO as ExtendedRuleDTO, colName);
            }

            return value;
        }

        private Dictionary<string, string> GetVariablesTitles(BrowseRespondentDTO oBrowseRespondentDTO)
        {
            // Maps each VariableN column name to the row's VariableNName for slots 0 to 9 whose
            // value is non-null; columns left out keep their resource title.
            var dicVarTitles = new Dictionary<string, string>();

            if (oBrowseRespondentDTO.Variable0 != null) dicVarTitles.Add("Variable0", oBrowseRespondentDTO.Variable0Name);
            if (oBrowseRespondentDTO.Variable1 != null) dicVarTitles.Add("Variable1", oBrowseRespondentDTO.Variable1Name);
            if (oBrowseRespondentDTO.Variable2 != null) dicVarTitles.Add("Variable2", oBrowseRespondentDTO.Variable2Name);
            if (oBrowseRespondentDTO.Variable3 != null) dicVarTitles.Add("Variable3", oBrowseRespondentDTO.Variable3Name);
            if (oBrowseRespondentDTO.Variable4 != null) dicVarTitles.Add("Variable4", oBrowseRespondentDTO.Variable4Name);
            if (oBrowseRespondentDTO.Variable5 != null) dicVarTitles.Add("Variable5", oBrowseRespondentDTO.Variable5Name);
            if (oBrowseRespondentDTO.Variable6 != null) dicVarTitles.Add("Variable6", oBrowseRespondentDTO.Variable6Name);
            if (oBrowseRespondentDTO.Variable7 != null) dicVarTitles.Add("Variable7", oBrowseRespondentDTO.Variable7Name);
            if (oBrowseRespondentDTO.Variable8 != null) dicVarTitles.Add("Variable8", oBrowseRespondentDTO.Variable8Name);
            if (oBrowseRespondentDTO.Variable9 != null) dicVarTitles.Add("Variable9", oBrowseRespondentDTO.Variable9Name);

            return dicVarTitles;
        }
        #endregion Export to CSV or XLS

        #region Open End Coding Export

        /// <summary>
        /// Exports the open-end codings to excel.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <param name="questionCode">The question code.</param>
        /// <param name="questionChoices">The question choices.</param>
        /// <returns></returns>
        public Workbook ExportOpenEnd(DataTableResultDTO result, MultiModeVariableDTO questionCode, IEnumerable<MultiModeChoiceDTO> questionChoices)
        {
            // Row cursor for the sheet layout: rows 0 to 3 hold the question section, row 4 stays
            // blank and the choices title goes on row 5.
            int rowOffset = 5;
            
            // The license is activated on each call before the workbook is created.
            new License().SetLicense("Aspose.Cells.lic");
            Workbook book = new Workbook();
            Worksheet sheet = book.Worksheets[0];

            sheet.Name = "OpenEnd";

            //====================================================== QUESTION

            var importOption = new ImportTableOptions() { IsFieldNameShown = false };

            // Section titles are single-cell tables imported without headers; the question table
            // then fills rows 1 to 3 with alias, long label and short label.
            var table = GetSectionTitle("[QUESTION_SECTION]");
            sheet.Cells.ImportData(table, 0, 0, importOption);
            table = GetSectionQuestions(questionCode);
            sheet.Cells.ImportData(table, 1, 0, importOption);

            //====================================================== CHOICES
            var choicesTable = GetSectionTitle("[CHOICES_SECTION]");
            sheet.Cells.ImportData(choicesTable, rowOffset, 0, importOption);
            
            // Choice columns are named by the localized Code and Label captions, which also become
            // their header text; GetOpenEndQuestionChoicesColumnValue fills a cell only when the
            // column name equals Code or Label and gives an empty string otherwise.
            var choicesColumns = new DataTable();
            choicesColumns.Columns.Add(Evsano.Resources.Labels.Code, Type.GetType("System.String"));
            choicesColumns.Columns.Add(Evsano.Resources.Labels.Label, Type.GetType("System.String"));
            
            foreach (var choice in questionChoices)
            {
                var choiceRow = choicesColumns.NewRow();
                foreach (DataColumn choiceColumn in choicesColumns.Columns)
                    choiceRow[choiceColumn.Ordinal] = GetOpenEndQuestionChoicesColumnValue(choice, choiceColumn.ColumnName);

                choicesColumns.Rows.Add(choiceRow);
            }

            // The choice header goes one row below the title with field names shown, and the
            // choices follow directly beneath it.
            rowOffset++;
            importOption.IsFieldNameShown = true;
            sheet.Cells.ImportData(choicesColumns, rowOffset, 0, importOption);

            // Skips the header, the n choices and one blank row: with 3 choices the header is on
            // row 6, choices on 7 to 9, row 10 stays blank and the data title lands on row 11.
            rowOffset = rowOffset + questionChoices.Count() + 2;
            //====================================================== DATA

            var dataTable = GetSectionTitle("[DATA_SECTION]");
            importOption.IsFieldNameShown = false;
            sheet.Cells.ImportData(dataTable, rowOffset, 0, importOption);

            // Create a new data table
            var @openEndCodings = result.Data.Cast<OpenEndCodingDTO>();
            var table2 = new DataTable();
            // Column names come from GetOpenEndColumns; they double as header text and as the keys
            // matched in GetOpenEndColumnValue.
            var exclusionColumns = GetOpenEndColumns();

            table2.BeginLoadData();
            foreach (var column in exclusionColumns)
                table2.Columns.Add(column, Type.GetType("System.String"));

            foreach (var row in @openEndCodings)
            {
                var dataRow = table2.NewRow();
                // Pre-codes are split once per row and shared by the three Mention columns.
                var preCodes = GetPrecodes(row.PreCode);
                foreach (DataColumn col in table2.Columns)
                    dataRow[col.Ordinal] = GetOpenEndColumnValue(row, col.ColumnName, preCodes);

                table2.Rows.Add(dataRow);
            }

            table2.EndLoadData();
            // The data header goes directly under the data title, with one coding row per DTO
            // below it.
            rowOffset++;
            importOption.IsFieldNameShown = true;
            sheet.Cells.ImportData(table2, rowOffset, 0, importOption);

            return book;
        }

        /// <summary>
        /// Maps a header to a DTO field; Mention 1 to 3 take positions 0 to 2 of the pre-code
        /// array, and an unknown header gives an empty string.
        /// </summary>
        private object GetOpenEndColumnValue(OpenEndCodingDTO oOpenEndCodingDTO, string colName, string[] preCodes)
        {
            var value = (object)string.Empty;

            switch (colName)
            {
                case "Question": value = oOpenEndCodingDTO.Question; break;
                case "Resp_Id": value = oOpenEndCodingDTO.CaseId; break;
                case "Open-end text": value = oOpenEndCodingDTO.OpenEnd; break;
                case "Roster row": value = oOpenEndCodingDTO.Matrix; break;
                case "Mention index": value = oOpenEndCodingDTO.Mention; break;
                case "Open-end code": value = oOpenEndCodingDTO.Content; break;
                case "Mention 1": value = preCodes[0]; break;
                case "Mention 2": value = preCodes[1]; break;
                case "Mention 3": value = preCodes[2]; break;
            }

            return value;
        }

        private object GetOpenEndQuestionChoicesColumnValue(MultiModeChoiceDTO oMultiModeChoiceDTO, string colName)
        {
            var value = (object)string.Empty;

            switch (colName)
            {
                case "Code": value = oMultiModeChoiceDTO.Code; break;
                case "Label": value = oMultiModeChoiceDTO.Label; break;
            }

            return value;
        }

        /// <summary>
        /// Splits a space-separated pre-code string and pads it to at least three entries: "12 7"
        /// gives 12, 7 and an empty string. A null or empty input gives three null entries, and
        /// codes past the third are kept but never read by the Mention columns.
        /// </summary>
        private string[] GetPrecodes(string precode)
        {
            var preCodes = new string[3];
            if (!string.IsNullOrEmpty(precode))
            {
                var splitCodes = precode.Split(' ').ToList();
                while (splitCodes.Count < 3)
                    splitCodes.Add(string.Empty);

                preCodes = splitCodes.ToArray();
            }
            return preCodes;
        }

        private DataTable GetSectionTitle(string title)
        {
            // Create a new data tabel
            var tableTitle = new DataTable { Columns = { { string.Empty, Type.GetType("System.String") } } };
            // A one-column, one-row table whose only cell is the title marker; it is imported
            // without headers so only the marker appears.
            var row = tableTitle.NewRow();
            row[0] = title;
            tableTitle.Rows.Add(row);

            return tableTitle;
        }

        private DataTable GetSectionQuestions(MultiModeVariableDTO questionCode)
        {
            // Two unnamed columns hold caption/value pairs; their names never appear because this
            // table is imported with IsFieldNameShown off.
            var table = new DataTable();
            table.Columns.Add(string.Empty, Type.GetType("System.String"));
            table.Columns.Add(string.Empty, Type.GetType("System.String"));
            
            var questionRow = table.NewRow();
            questionRow.ItemArray = new[] { Evsano.Resources.Labels.Alias, questionCode.Alias };
            table.Rows.Add(questionRow);

            questionRow = table.NewRow();
            questionRow.ItemArray = new[] { Evsano.Resources.Labels.LongLabel, questionCode.LongLabel };
            table.Rows.Add(questionRow);

            questionRow = table.NewRow();
            questionRow.ItemArray = new[] { Evsano.Resources.Labels.ShortLabel, questionCode.ShortLabel };
            table.Rows.Add(questionRow);

            return table;
        }

        private string[] GetOpenEndColumns()
        {
            // This order is the column order of the data section in the sheet.
            return new[]
            {
                "Question",
                "Resp_Id",
                "Open-end text",
                "Roster row",
                "Mention index",
                "Open-end code",
                "Mention 1",
                "Mention 2",
                "Mention 3"
            };
        }
        #endregion
        #region StatisticsProject
        /// <summary>
        /// Start and end dates are converted from UTC to the export time zone and printed with the
        /// general short date-time pattern g; a null date, and any column not listed, returns null
        /// so GetColumnValue uses the raw property value.
        /// </summary>
        private object GetProjectColumnValue(StatisticsProjectDTO projectDTO, string colName, TimeZoneInfo timezone)
        {
            var value = (object)null;

            switch (colName)
            {
                case "StartDate": if (projectDTO.StartDate != null) value = TimeZoneInfo.ConvertTimeFromUtc(projectDTO.StartDate.Value, timezone).ToString("g"); break;
                case "EndDate": if (projectDTO.EndDate != null) value = TimeZoneInfo.ConvertTimeFromUtc(projectDTO.EndDate.Value, timezone).ToString("g"); break;
                case "AverageTime": value = projectDTO.AverageTimeFormatted; break;
                case "Status": value = projectDTO.StatusEnum.GetEnumLabel(); break;
            }

            return value;

        }
        #endregion
        #region StatisticsQuota
        private object GetQuotaColumnValue(StatisticsQuotaDTO quotaDTO, string colName)
        {
            // Only Status is formatted, as its enum label; every other column returns null and
            // falls back to its raw value.
            var value = (object)null;
            if (colName == "Status") value = quotaDTO.Status.GetEnumLabel();
            return value;

        }
        #endregion
        #region InterviewerQuota
        private object GetInterviewerQuotaColumnValue(InterviewerQuotaDTO interviewerQuotaDTO, string colName)
        {
            // Only Status is formatted, through StatusEnum's label; other columns fall back to raw
            // values.
            var value = (object)null;
            if (colName == "Status") value = interviewerQuotaDTO.StatusEnum.GetEnumLabel();
            return value;

        }
        #endregion
        #region CbMassImport Columns 

        /// <summary>
        /// Formats RespondentDTO rows: boolean fields become Yes/No captions and enum fields their
        /// labels; columns not listed return null.
        /// </summary>
        private object GetCbAssignmentColumnValue(RespondentDTO respondentDTO, string colName)
        {
            var value = (object)null;
            switch (colName)
            {
                case "Active" : value = ConvertBoolToYesNo(respondentDTO.Active); break;
                case "StrataOpened" : value = respondentDTO.StrataOpened.GetEnumLabel(); break;
                case "DialingMode" : value = respondentDTO.DialingMode.GetEnumLabel(); break;
                case "TimeSlot" : value = respondentDTO.TimeSlot.GetEnumLabel(); break;
                case "CyclePhoneNumber" : value = ConvertBoolToYesNo(respondentDTO.CyclePhoneNumber);break;
            }
            return value;
        }

        private object GetCbRuleColumnValue(RuleDTO ruleDTO, string colName)
        {
            // Formats RuleDTO rows the same way, covering ten columns including Consecutive.
            var value = (object)null;
            switch (colName)
            {
                case "Callback": value = ConvertBoolToYesNo(ruleDTO.Callback); break;
                case "Unit": value = ruleDTO.UnitEnum.GetEnumLabel(); break;
                case "Consecutive": value = ConvertBoolToYesNo(ruleDTO.Consecutive); break;
                case "PriorityType": value = ruleDTO.PriorityTypeEnum.GetEnumLabel(); break;
                case "DialingMode": value = ruleDTO.DialingModeEnum.GetEnumLabel(); break;
                case "WaveInc": value = ConvertBoolToYesNo(ruleDTO.WaveInc); break;
                case "SynchResult": value = ruleDTO.SynchResultEnum.GetEnumLabel(); break;
                case "RestrictionOverride": value = ConvertBoolToYesNo(ruleDTO.RestrictionOverride); break;
                case "UploadToA4S": value = ConvertBoolToYesNo(ruleDTO.UploadToA4S); break;
                case "PhoneCyclingBehavior": value = ruleDTO.PhoneCyclingBehaviorEnum.GetEnumLabel(); break;
            }
            return value;
        }

        private object GetCbExtendedColumnValue(ExtendedRuleDTO extendedRuleDTO, string colName)
        {
            // Formats ExtendedRuleDTO rows like RuleDTO rows but has no Consecutive case, so that
            // column falls back to its raw value.
            var value = (object)null;
            switch (colName)
            {
                case "Callback": value = ConvertBoolToYesNo(extendedRuleDTO.Callback); break;
                case "Unit": value = extendedRuleDTO.UnitEnum.GetEnumLabel(); break;
                case "PriorityType": value = extendedRuleDTO.PriorityTypeEnum.GetEnumLabel(); break;
                case "DialingMode": value = extendedRuleDTO.DialingModeEnum.GetEnumLabel(); break;
                case "WaveInc": value = ConvertBoolToYesNo(extendedRuleDTO.WaveInc); break;
                case "SynchResult": value = extendedRuleDTO.SynchResultEnum.GetEnumLabel(); break;
                case "RestrictionOverride": value = ConvertBoolToYesNo(extendedRuleDTO.RestrictionOverride); break;
                case "UploadToA4S": value = ConvertBoolToYesNo(extendedRuleDTO.UploadToA4S); break;
                case "PhoneCyclingBehavior": value = extendedRuleDTO.PhoneCyclingBehaviorEnum.GetEnumLabel(); break;
            }
            return value;
        }

        private string ConvertBoolToYesNo(bool value)
        {
            // Yes and No captions come from the resource class, so they follow its culture rather
            // than a language argument.
            return value ? Evsano.Resources.Labels.Yes : Evsano.Resources.Labels.No;
        }
        #endregion
        
    }

}
