/*
 * Serves the NPS analytics pages and AJAX endpoints for one survey, reading everything through
 * DataContext.Current and the per-user Session rather than controller fields. The page action
 * builds the model and default filters, and the grid endpoint lists only Net Promoter questions,
 * each marked with dashboard, sentiment and topic flags. The widget endpoint first settles which
 * response filter applies, then uses that same filter for the score, distribution and trend data.
 * Chart images are stored through SaveImagesForExportExcel before ExportToExcel builds the
 * workbook, and the export deletes the report's images once its content is written.
 */
using Evsano.API;
using Evsano.API.Analyze;
using Evsano.API.Analyze.DTO;
using Evsano.API.DTO;
using Evsano.API.DTO.AdvancedAnalytics;
using Evsano.API.DTO.NpsAnalytics;
using Evsano.API.Enums;
using Evsano.API.Enums.Security;
using Evsano.Data;
using Evsano.Data.Converters;
using Evsano.Data.DataGrid;
using Evsano.Data.Helpers;
using Evsano.Model.SAT.Enums;
using Lorvelin.Model.ClientReportingDatabase;
using Aspose.Cells;
using Newtonsoft.Json;
using A4Survey.Areas.Survey.Analyze.Models;
using A4Survey.Areas.Survey.Helpers;
using A4Survey.Areas.Survey.Models;
using Torrira.Diagnostic;
using A4Survey.Filters;
using A4Survey.Helpers;
using A4Survey.Results;
using Resources;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using Evsano.API.DTO.AdvancedAnalytics;
using NpsFeedbackQuestion = Evsano.API.DTO.NpsAnalytics.NpsFeedbackQuestion;

namespace A4Survey.Controllers.Survey.NpsAnalytics
{
    /// <summary>
    /// These filters are declared on the class, so every action below runs behind the feature
    /// toggle and the CreateNpsDashboard authorization check.
    /// </summary>
    [EvsanoSurveyFilter, SurveyVersionFilter]
    [FeatureToggleFilter(FeatureToggleKey.EnableCoPilot)]
    [AdvancedAnalyticsAuthorizationFilter(Evsano.API.Enums.Security.AdvancedAnalytics.CreateNpsDashboard)]
    public class NpsAnalyticsController : Controller
    {
        /// <summary>
        /// Index only forwards to NpsAnalyticsResults, carrying surveyId along as a route value.
        /// </summary>
        public ActionResult Index(int surveyId)
        {
            return RedirectToAction("NpsAnalyticsResults", new { surveyId });
        }

        [UpdateLastSurveyFilter]
        public ActionResult NpsAnalyticsResults(int surveyId)
        {
            // The ModifyStatus permission is checked for this survey and the current user, then
            // copied into the model for the view.
            bool canModifyStatus = DataContext.Current.Security.HasPermission(Permissions.ModifyStatus, surveyId, Session.User.Id);
            var model = GetNpsAnalyticsModel(surveyId, canModifyStatus);

            // Leave access log for non archived surveys
            if (model.SurveyIsActivated)
                Logger.CreateAccessLog(new SurveyDataAccessLog(SurveyDataLog.ViewSurveyResult, Session, surveyId));

            // Each page load starts with a new advanced-filter model, so no earlier filter state
            // is carried into the view.
            model.AdvancedFilters = new AdvancedFiltersModel();
            model.AdvancedFilters.Filter = model.AdvancedFilters.Filter != null ? model.AdvancedFilters.Filter : new FilterDTO();
            // An empty ResponsesFilter and the NPS dashboard type mean the page first renders
            // unfiltered.
            model.AdvancedFilters.Filter.ResponsesFilter = new FilterDefinitionDTO();
            model.AdvancedFilters.DashboardType = DashboardTypeEnum.NPS;

            return View(model);
        }

        public ActionResult VerifySurveyStatus(int surveyId)
        {
            var replicationStatus = DataContext.Current.Analyze.GetClientReplicationStatus(surveyId);
            // A replication status of SurveyActive or SurveyInactive needs no warning, so empty
            // content is returned.
            if (replicationStatus == ReplicationStatus.SurveyActive || replicationStatus == ReplicationStatus.SurveyInactive)
            {
                return Content(string.Empty);
            }
            else if (replicationStatus != ReplicationStatus.ClientInactive)
            {
                // Every other status except ClientInactive triggers reactivation of replication;
                // in both of those cases the warning partial is still returned below.
                DataContext.System.ReActivateReplicationOnSurvey(Session.ClientId, surveyId);
            }

            return PartialView("~/Areas/Survey/Views/Shared/Controls/_SurveyStatusWarning.cshtml", new StatusWarningModel
            {
                SurveyId = surveyId,
                ReplicationStatus = replicationStatus
            });
        }

        public JsonNetGridActionResult GetQuestionsForNpsAnalytics(int surveyId, DataTableParamsDTO tableParams, string language)
        {
            // Whether PII may be read is decided per user and passed to the question query.
            var allQuestions = DataContext.Current.NpsAnalytics.GetResultsDisplayedQuestionsAnalytics(surveyId, language, DataContext.Current.Security.CanReadPII(Session.User.Id));
            // Dashboard, sentiment and topic flags are set on the full question set before it is
            // narrowed to NPS questions.
            CheckAndUpdateTheDashboardStatus(allQuestions, surveyId);

            // Only NetPromoter questions become grid rows, and the other questions serve only as
            // linked open-ended candidates.
            IQueryable<NpsDashBoardQuestion> parentQuestions = allQuestions.Where(q => q.Type == QuestionTypes.NetPromoter);

            var survey = DataContext.Current.Survey.GetSurvey(surveyId);

            // Linking happens only for surveys with UseS2 set; otherwise LinkedQuestions is left
            // untouched.
            if (survey.UseS2)
            {
                foreach (var npsQuestion in parentQuestions)
                {
                    // This logic is added to get all associated open ended questions based on question configuration.
                    npsQuestion.LinkedQuestions = allQuestions.Where(q => q.SourceKey == npsQuestion.SourceKey && q.Variables.All(v => v.Type == VariableType.OpenEnd));
                }
            }

            // Paging and sorting come from tableParams, applied to the NPS questions with "Id" as
            // the key column.
            return new JsonNetGridActionResult(DataTableHelper.GetDataTableResult(tableParams, parentQuestions, false, "Id", true), true);
        }

        public JsonNetGridActionResult GetDataForNpsDashboardWidgets(int surveyId, string variableName, int variableId, bool updateConfig = false, FilterAnalytics filterAnalytics = null)
        {
            // ApplyFilter is used only when filter JSON is present, and the parsed filter is
            // validated before use; ApplyFilter with empty JSON, any other action, or a null
            // filterAnalytics falls through to the stored filters.
            if (filterAnalytics?.FilterAction == "ApplyFilter" && !string.IsNullOrEmpty(filterAnalytics.ResponseFilterJSON))
            {
                filterAnalytics.ResponseFilterDTO = DashboardFilterHelper.ConvertJSONToResponseFilter(filterAnalytics.ResponseFilterJSON);
                AnalyzeFilterConverter.Validate(filterAnalytics.ResponseFilterDTO);
            }
            else if (filterAnalytics?.FilterAction == "RemoveCustomFilter" || filterAnalytics?.FilterAction == "RemoveFilterConfiguration")
            {
                filterAnalytics = DashboardFilterHelper.HandleFilter(filterAnalytics);
            }
            else
            {
                // Without an explicit action, the saved dashboard filters for this survey and
                // variableId are loaded, using the session time zone.
                filterAnalytics = DataContext.Current.AdvancedAnalytics.GetDashboardFiltersData(surveyId, variableId, Session.TimeZone);
            }

            //Update the user config entry
            if (updateConfig)
            {
                // The configuration is written before any data is read, and only when updateConfig
                // is true.
                DataContext.Current.NpsAnalytics.UpdateNPSDashboardConfiguration(Session.User.Id, surveyId, true, variableName, variableId);
            }

            var nPSDashboardDTO = new NpsDashboardDTO();

            // The score, distribution and trend calls all get the filterAnalytics resolved above,
            // so the three widgets agree.
            var npsScoreData = Evsano.Data.Helpers.NpsAnalyticsHelper.GetNpsScoreData(DataContext.Current.NpsAnalytics.GetNpsStatistics(surveyId, variableName, filterAnalytics, Session.TimeZone, Session.ClientId));
            nPSDashboardDTO.NpsScore = npsScoreData;
            var distributionChartItems = DataContext.Current.NpsAnalytics.GetDistributionChartInfo(surveyId, variableName, filterAnalytics, Session.TimeZone, Session.ClientId);
            nPSDashboardDTO.DistributionChartItems = distributionChartItems;
            // The trend here always uses frequency option 1; GetNpsTrendChartData lets the caller
            // choose the frequency.
            var npsTrendData = DataContext.Current.NpsAnalytics.GetNpsTrendRawData(surveyId, variableName, Session.TimeZone, 1, filterAnalytics, Session.ClientId);
            nPSDashboardDTO.NpsTrendData = npsTrendData;
            // Current UTC time is shifted to the session time zone and formatted with the default
            // ToString.
            nPSDashboardDTO.LastUpdatedDateTime = DateTime.UtcNow.ConvertTimeFromUtc(Session.TimeZone).ToString();

            //Update the user config entry
            CheckAndUpdateNpsDashboardStatus(surveyId, variableName);

            // The resolved filter is sent back to the client along with the widget data.
            nPSDashboardDTO.FilterAnalytics = filterAnalytics;

            return new JsonNetGridActionResult(nPSDashboardDTO, true);
        }

        public JsonNetGridActionResult GetNpsTrendChartData(int surveyId, string variableName, int frequencyOption)
        {
            // Unlike the widget endpoint, this trend call passes no filter and no client id.
            var npsTrendData = DataContext.Current.NpsAnalytics.GetNpsTrendRawData(surveyId, variableName, Session.TimeZone, frequencyOption);
            return new JsonNetGridActionResult(npsTrendData, true);
        }

        public JsonNetActionResult HasNpsQuestionResponses(int surveyId, string questionName)
        {
            var hasResponses = DataContext.Current.NpsAnalytics.HasNpsQuestionResponses(surveyId, questionName);
            return new JsonNetActionResult(hasResponses, true, "G", false, false);
        }

        public JsonNetGridActionResult SaveImagesForExportExcel(int surveyId, int npsChartType, string imageContent, Guid? inputRequestId)
        {
            // The identifier for the stored image is returned to the caller as ImagePath;
            // inputRequestId may be null.
            var imgIdentifier = DataContext.Current.NpsAnalytics.SaveImagesForNpsReportGeneration(surveyId, npsChartType, imageContent, inputRequestId);
            return new JsonNetGridActionResult(new { ImagePath = imgIdentifier }, true);
        }

        public ActionResult ExportToExcel(NpsReportDTO npsReportInputInfo)
        {
            var npsAnalyticsExportHelper = new NpsAnalyticsExportHelper(new SimpleChartProvider());
            // The feedback questions arrive as a JSON string inside the report DTO and decide
            // whether the sentiment sections are added.
            var npsFeedbackQuestions = JsonConvert.DeserializeObject<NpsFeedbackQuestion[]>(npsReportInputInfo.NpsFeedbackQuestionsStringContent);

            Aspose.Cells.License license = new Aspose.Cells.License();
            // The license is set before the workbook is created.
            license.SetLicense("Aspose.cells.lic");
            var workbook = new Workbook();
            // A workbook-wide default style applies Open Sans at size 10 to every cell that has no
            // style of its own.
            Style defaultStyle = workbook.CreateStyle();
            defaultStyle.Font.Name = "Open Sans";
            defaultStyle.Font.Size = 10;
            workbook.DefaultStyle = defaultStyle;
            // A new workbook starts with one sheet, which is removed so the NPS results sheet
            // added next is the first sheet.
            workbook.Worksheets.RemoveAt(0);
            // rowIndex starts at 1 and is passed by ref, so each helper continues writing where
            // the previous one stopped on the same sheet.
            int rowIndex = 1;

            var worksheet = workbook.Worksheets.Add(Labels.NpsResults);

            npsAnalyticsExportHelper.GenerateContentForWorkSheet(npsReportInputInfo, workbook, worksheet, Session.TimeZone, ref rowIndex);

            // The sentiment section on the results sheet and the separate topics worksheet are
            // added only when at least one feedback question was sent.
            if (npsFeedbackQuestions.Any())
            {
                npsAnalyticsExportHelper.AddContentForSentimentAnalysis(npsReportInputInfo.SurveyId, npsFeedbackQuestions, workbook, worksheet, ref rowIndex);
                npsAnalyticsExportHelper.AddSentimentTopicsWorksheet(workbook, npsReportInputInfo, npsFeedbackQuestions);
            }

            // Columns are auto-fitted only after all content is written, so widths reflect the
            // final cells.
            worksheet.AutoFitColumns();

            // Delete the images.
            DataContext.Current.NpsAnalytics.DeleteNpsReportImages(npsReportInputInfo);

            var saveOptions = new OoxmlSaveOptions(SaveFormat.Xlsx);
             // The download name is the results label, survey id and NPS variable id joined by
             // underscores, for example label_12_34.xlsx.
             return new WorkbookFileResult(workbook, saveOptions, "application/vnd.ms-excel", $"{Labels.NpsResults}_{npsReportInputInfo.SurveyId}_{npsReportInputInfo.NpsQnVariableId}.xlsx");
        }

        private NpsAnalyticsModel GetNpsAnalyticsModel(int surveyId, bool canModifyStatus = false)
        {
            var survey = DataContext.Current.Survey.GetSurvey(surveyId);
            // SurveyIsActivated is false only for archived surveys, and the create and view
            // dashboard permissions are checked for the current user without a survey id.
            var resultsModel = new NpsAnalyticsModel()
            {
                SurveyId = surveyId,
                SurveyIsActivated = survey.EvaluatedStatusEnum != SurveyStatus.Archived,
                CanModifyStatus = canModifyStatus,
                CanCreateDashboards = DataContext.Current.Security.HasPermission(Evsano.API.Enums.Security.AdvancedAnalytics.CreateNpsDashboard, Session.User.Id),
                CanViewDashboards = DataContext.Current.Security.HasPermission(Evsano.API.Enums.Security.AdvancedAnalytics.ViewNpsDashboard, Session.User.Id),
                NPSDashboardQuestionConfig = DataContext.Current.NpsAnalytics.GetNPSDashboardConfiguration(Session.User.Id, surveyId),
            };
            return resultsModel;
        }

        private string ValidateResultsDisplayLanguage(int surveyId, ReportConfiguration configuration, ResultsOptions options)
        {
            // Replication languages can change after completed replication for any reason
            // Display first language if results are configured for an unavailable language
            if (!DataContext.Current.Survey.GetAvailableLanguages(surveyId).Any(lang => lang.Equals(options.Language, StringComparison.CurrentCultureIgnoreCase)))
            {
                options.Language = DataContext.Current.Analyze.GetSurveyDefaultLanguage(surveyId);
                DataContext.Current.Analyze.Configurations.UpdateReportLanguage(configuration.Id, options.Language);
            }
            return options.Language;
        }

        private IEnumerable<SelectListItem> GetAvailableLanguages(int surveyId)
        {
            // Each available language code becomes a select item whose text comes from
            // LanguageHelpers.GetLanguageLabel.
            return DataContext.Current.Survey.GetAvailableLanguages(surveyId).Select(lang => new SelectListItem
            {
                Value = lang,
                Text = LanguageHelpers.GetLanguageLabel(lang)
            });
        }

        private void CheckAndUpdateTheDashboardStatus(IEnumerable<NpsDashBoardQuestion> questions, int surveyId)
        {
            foreach (var question in questions)
            {
                // Questions without responses have their dashboard status rewritten before the
                // flags are read.
                if (!question.HasResponses)
                {
                    //Check if Dashboards exist for a question and keep any status other than "Completed", while loading itself
                    var dashboardExists = DataContext.Current.NpsAnalytics.DoesDashboardExistForQuestion(surveyId, question.Name, question);
                    string status = null;
                    // A null or "Completed" status is passed on as null; any other value, such as
                    // one still in progress, is kept.
                    if (dashboardExists.Status != null && !dashboardExists.Status.Equals("Completed"))
                    {
                        status = dashboardExists.Status;
                    }

                    DataContext.Current.SentimentData.SetDashboardStatus(surveyId, question.Name, false, status, null);
                }

                // The dashboard is looked up again after the possible status update, so
                // HasDashboard and DashboardStatus reflect what was just written.
                var exists = DataContext.Current.NpsAnalytics.DoesDashboardExistForQuestion(surveyId, question.Name, question);
                question.HasDashboard = exists.IsDashboardExist;
                question.DashboardStatus = exists.Status;


                //Get has Sentiment and has Topic analysis data
                var q = DataContext.Current.Question.GetQuestion(question.SourceKey);
                // The sentiment and topic flags come from settings on the question found by
                // SourceKey, not from the NPS analytics data.
                question.HasSentimentAnalysis = q.GetSetting<bool>("HasSentimentAnalysis");
                question.HasTopicAnalysis = q.GetSetting<bool>("HasTopicAnalysis");

            }
        }

        private void CheckAndUpdateNpsDashboardStatus(int surveyId, string questionName)
        {
            //Check if Dashboards exist for a question.
            var dashboardExists = DataContext.Current.NpsAnalytics.DoesDashboardExistForQuestion(surveyId, questionName);
            //If not , then  re-set the status as "Completed", to re-execute the dashboard
            if (!dashboardExists.IsDashboardExist)
                DataContext.Current.SentimentData.SetDashboardStatus(surveyId, questionName, true, "Completed", null);
        }
    }
}
