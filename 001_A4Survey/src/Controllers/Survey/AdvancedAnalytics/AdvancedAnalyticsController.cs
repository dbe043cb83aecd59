/*
 * Serves the text and sentiment analysis dashboard for one survey. It builds the page model, lists
 * the open-end questions that can have a dashboard, and starts background sentiment and topic
 * analysis requests. It also returns chart, word-cloud, topic and answer data, applies topic
 * edits, and writes an Excel export. Most data actions resolve a FilterAnalytics first, from
 * posted JSON or from the filter stored for the variable, and then query
 * DataContext.Current.AdvancedAnalytics with it. TempData["EnlargedTopicData"] holds the topic
 * names from the last filtered grid load, and each topic action stores it again so it survives
 * into the next request. The export reads that list too, and it also needs an image saved earlier
 * through SaveImagesForExportExcel, whose returned request id must be passed in.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using Lorvelin.Model.ClientReportingDatabase;
using Evsano.API;
using Evsano.API.AdvancedAnalytics;
using Evsano.API.Analyze;
using Evsano.API.Analyze.DTO;
using Evsano.API.DTO;
using Evsano.API.DTO.AdvancedAnalytics;
using Evsano.API.DTO.Dashboard;
using Evsano.API.DTO.SentimentAnalysis;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Enums.Client;
using Evsano.API.Enums.Security;
using Evsano.Data;
using Evsano.Data.Converters;
using Evsano.Data.DataGrid;
using Evsano.Data.Helpers;
using Evsano.Data.Reports;
using Evsano.Data.SentimentAnalysis;
using Evsano.Framework.Configuration;
using Evsano.Model.SAT.Enums;
using A4Survey.Areas.Survey.Analyze.Models;
using A4Survey.Areas.Survey.Helpers;
using A4Survey.Areas.Survey.Models;
using A4Survey.Controllers.Survey;
using A4Survey.Filters;
using A4Survey.Helpers;
using A4Survey.Results;
using Aspose.Cells;
using Newtonsoft.Json;
using Resources;
using Torrira.SAT.BLL;
using static Torrira.Diagnostic.Logger;

namespace A4Survey.Controllers.Survey.AdvancedAnalytics
{
    /// <summary>
    /// Filters on the class run for every action here, so each action needs the feature toggle on
    /// and the ViewDashboard permission. Actions that change dashboard data add a second filter
    /// that also requires ModifyDashboard.
    /// </summary>
    [EvsanoSurveyFilter, SurveyVersionFilter, FeatureToggleFilter(FeatureToggleKey.EnableCoPilot), AdvancedAnalyticsAuthorizationFilter(Evsano.API.Enums.Security.AdvancedAnalytics.ViewDashboard)]
    public class AdvancedAnalyticsController: Controller
    {
        /// <summary>
        /// Month-first pattern for the formatted dates of a custom filter. It is applied with the
        /// invariant culture, so "tt" always renders as AM or PM whatever the UI culture is.
        /// </summary>
        public const string EnCultureDateTime = "MM/dd/yyyy h:mm tt";
        /// <summary>
        /// Day-first variant of the pattern above. It is chosen only when the current UI culture
        /// name is exactly "fr".
        /// </summary>
        public const string FrCultureDateTime = "dd/MM/yyyy h:mm tt";

        /// <summary>
        /// Carries surveyId as a route value into TextAndSentimentAnalysis, which is the real entry
        /// page.
        /// </summary>
        public ActionResult Index(int surveyId)
        {
            return RedirectToAction(nameof(TextAndSentimentAnalysis), new { surveyId });
        }

        [UpdateLastSurveyFilter()]
        public ActionResult TextAndSentimentAnalysis(int surveyId, int defaultVariableId = 0)
        {
            // Checks the survey-level ModifyStatus permission for the current user. The result
            // goes into the model as CanModifyStatus; the dashboard permissions inside the model
            // are checked separately and are not tied to a survey.
            var canModifySurvey = DataContext.Current.Security.HasPermission(Permissions.ModifyStatus, surveyId, Session.User.Id);
            var model = GetAdvancedAnalyticsModel(surveyId, canModifySurvey);
            model.DefaultVariableId = defaultVariableId;

            // SurveyIsActivated is false only for a Deleted survey, so an access log entry is
            // written for every other status.
            if (model.SurveyIsActivated)
            {
                CreateAccessLog(new SurveyDataAccessLog(SurveyDataLog.ViewSurveyResult, Session, surveyId, ""));
            }
            // Makes sure the view always gets a filter object, and resets the response filter to
            // an empty definition so the page opens without any response filter applied.
            model.Filter = model.Filter ?? new FilterDTO();
            model.Filter.ResponsesFilter = new FilterDefinitionDTO();
            return View(model);
        }

        public ActionResult GetSurveyDataFilterView(int surveyId, int customFilterId = 0, string responsesFilterJson = null)
        {
            // When the caller posts no JSON, the stored custom filter's ResponseFilter string is
            // used instead. The lookup is by customFilterId in the user's time zone.
            if (string.IsNullOrEmpty(responsesFilterJson))
            {
                responsesFilterJson = DataContext.Current.AdvancedAnalytics.GetCustomFilterSetting(customFilterId, Session.TimeZone).FilterSettings.ResponseFilter;
            }
            // Parses the JSON into a filter DTO, then fills in variable details for the current
            // client and user so the logic editor can show them.
            var filter = DashboardFilterHelper.ConvertJSONToResponseFilter(responsesFilterJson);
            DashboardFilterHelper.UpdateVariableInformationForFilter(surveyId, Session.ClientId, Session.User.Id, filter);

            // The logic editor takes the response filter as skip logic. An empty SkipLogic is used
            // when the parsed filter holds none, so the partial always receives an object.
            var model = new LogicEditorModel()
            {
                SkipLogic = (Evsano.API.Entities.ISkipLogic)filter.ResponsesFilter ?? new Torrira.SAT.DAL.Entities.SkipLogic()
            };

            var viewData = new Dictionary<string, object>
            {
                { "HasMultipleHeaders", true }
            };

            // View data is copied into ViewData before the render call below, because that call
            // receives this controller's context.
            foreach (var entry in viewData)
            {
                ViewData[entry.Key] = entry.Value;
            }
            // Renders the logic editor partial to a string and sends it back wrapped in JSON, for
            // the client to insert.
            return new JsonNetActionResult(AjaxHelpers.RenderRazorViewToString(this.ControllerContext, "Logic/_LogicEditor", model));
        }
        public ActionResult VerifySurveyStatus(int surveyId)
        {
            // An active or inactive survey counts as verified and produces empty content. Any
            // other replication status produces a warning partial.
            ReplicationStatus status = DataContext.Current.Analyze.GetClientReplicationStatus(surveyId);
            var verification = status == ReplicationStatus.SurveyActive || status == ReplicationStatus.SurveyInactive;
            if (verification)
            {
                return Content(string.Empty);
            }
            else
            {
                // Replication is restarted for every failing status except ClientInactive. For
                // example, ClientInactive only shows the warning; any other non-survey status
                // triggers reactivation and then shows the warning.
                if (status != ReplicationStatus.ClientInactive)
                {
                    DataContext.System.ReActivateReplicationOnSurvey(Session.ClientId, surveyId);
                }
                return PartialView("~/Areas/Survey/Views/Shared/Controls/_SurveyStatusWarning.cshtml", new StatusWarningModel { SurveyId = surveyId, ReplicationStatus = status });
            }
        }
        public JsonNetActionResult HasRemainingLicenseCount(int surveyId, string questionName)
        {
            int processNo;
            // The process number from the out parameter is not used; only the call's return value
            // is serialized.
            return new JsonNetActionResult(DataContext.Current.AdvancedAnalytics.HasRemainingLicenseCount(surveyId, questionName, out processNo));
        }
        #region Private Methods

        /// <summary>
        /// Loads the survey and the user's AdvancedAnalytics report configuration (created if
        /// missing), and deserializes its Settings into ResultsOptions. The language is validated
        /// before options.Language is copied into the model, because validation can replace and
        /// save it.
        /// </summary>
        private AdvancedAnalyticsModels GetAdvancedAnalyticsModel(int surveyId, bool canModifyStatus = false)
        {
            var survey = DataContext.Current.Survey.GetSurvey(surveyId);
            var configuration = DataContext.Current.Analyze.Configurations.GetOrCreateReportConfiguration(Session.User.Id, surveyId, ReportConfigurationType.AdvancedAnalytics);
            var options = JsonConvert.DeserializeObject<ResultsOptions>(configuration.Settings);
            // The return value is ignored. The model reads options.Language afterwards, which this
            // call may already have changed.
            ValidateResultsDisplayLanguage(surveyId, configuration, options);
            List<string> surveyLanguages = null;
            // Reads the questionnaire's language codes inside the context's using block, so the
            // context is disposed before the model is built.
            using (var qCtx = ContextProvider.GetQuestionnaireContext(Context.Session.ClientId, surveyId, Context.Session.User.Id))
            {
                var questionnaireVersionRow = qCtx.QuestionnaireVersion;
                var questionnaireRow = questionnaireVersionRow.Questionnaire;
                var surveyOptionsRow = questionnaireVersionRow.SurveyOption;
                surveyLanguages = questionnaireVersionRow.Languages.Select(lang => lang.Language).ToList();
            }
            return new AdvancedAnalyticsModels
            {
                SurveyId = surveyId,
                ReportConfigurationId = configuration.Id,
                Language = options.Language,
                AvailableLanguages = GetAvailableLanguages(surveyId),
                Options = options,
                SurveyLanguages = string.Join(",", surveyLanguages),
                TextAnalysisQuestionConfig = DataContext.Current.AdvancedAnalytics.GetTextAnalysisConfiguration(Session.User.Id, surveyId),
                SurveyIsActivated = survey.EvaluatedStatusEnum != SurveyStatus.Deleted,
                CanModifyStatus = canModifyStatus,
                CanModifyDashboards = DataContext.Current.Security.HasPermission(Evsano.API.Enums.Security.AdvancedAnalytics.ModifyDashboard, Session.User.Id),
                CanCreateDashboards = DataContext.Current.Security.HasPermission(Evsano.API.Enums.Security.AdvancedAnalytics.CreateDashboard, Session.User.Id),
                CanViewDashboards = DataContext.Current.Security.HasPermission(Evsano.API.Enums.Security.AdvancedAnalytics.ViewDashboard, Session.User.Id)
            };
        }

        /// <summary>
        /// Pairs each available language code with its display label for a dropdown. The Select is
        /// deferred, so labels are produced when the view enumerates the list.
        /// </summary>
        private IEnumerable<SelectListItem> GetAvailableLanguages(int surveyId)
        {
            return DataContext.Current.Survey.GetAvailableLanguages(surveyId).Select(lang => new SelectListItem
            {
                Value = lang,
                Text = LanguageHelpers.GetLanguageLabel(lang)
            });
        }

        private DashboardQuestion[] GetPagedDisplayedQuestions(int surveyId, int configurationId, string language, int pageStart, int pageSize)
        {
            return DataContext.Current.AdvancedAnalytics.GetResultsDisplayedQuestions(surveyId, configurationId, language, pageStart, pageSize, true).ToArray();
        }
        /// <summary>
        /// Builds the grid of questions eligible for dashboards. NPS questions are dropped, and the
        /// text of their feedback questions is filled in. Navigation rows are dropped except those
        /// that belong to an NPS question. Each remaining row is checked through FilterQuestions,
        /// then the rows are paged and sorted by "Id", and only the rows on the returned page get
        /// their dashboard status refreshed.
        /// </summary>
        public JsonNetGridActionResult GetQuestionsForAdvancedAnalytics(int surveyId, DataTableParamsDTO tableParams, string language)
        {
            var questions = DataContext.Current.AdvancedAnalytics.GetResultsDisplayedQuestionsAnalytics(surveyId, language, false);
            var npsQuestions = questions.Where(q => q.Type == QuestionTypes.NetPromoter);
            if (npsQuestions.Any())
            {
                // NPS questions are excluded from the grid. Their linked feedback questions are
                // kept and receive localized text instead.
                questions = questions.Except(npsQuestions);
                UpdateTextForNpsFeedbackQuestions(surveyId,npsQuestions,questions);
            }
            // Navigation rows that share a SourceKey with an NPS question are the NPS feedback
            // rows and stay in the list. For example, with an NPS question whose SourceKey is 12,
            // navigation rows with key 12 remain and those with other keys are removed.
            var navigationQuestions = npsQuestions.Any() ? questions.Where(q => q.Type == QuestionTypes.Navigation && npsQuestions.All(npsQn => q.SourceKey != npsQn.SourceKey)) : questions.Where(q => q.Type == QuestionTypes.Navigation);
            questions = questions.Except(navigationQuestions);
            // FilterQuestions makes two data-layer lookups for each question before paging takes
            // place.
            questions = questions.Where(x => FilterQuestions(x, surveyId));
            DataTableResultDTO questionsOut = DataTableHelper.GetDataTableResult(tableParams, questions, false, "Id");
            // Only questions on the current page are checked. That check may reset dashboard
            // statuses and start analysis runs for those questions.
            CheckAndUpdateTheDashboardStatus(questionsOut.Data.OfType<DashboardQuestion>(), surveyId);
            return new JsonNetGridActionResult(questionsOut);
        }

        /// <summary>
        /// Keeps a question only if its source question exists and the variable it points at is not
        /// a continuous variable without an open end. Of those, it keeps the question if a
        /// dashboard already exists or the source question has the HasSentimentAnalysis setting
        /// enabled.
        /// </summary>
        private bool FilterQuestions(DashboardQuestion question, int surveyId)
        {
            var dashboard = DataContext.Current.AdvancedAnalytics.DoesDashboardExistForQuestion(question, surveyId, question.Name);
            var origQuestion = DataContext.Current.Question.GetQuestion(question.SourceKey);
            // The comparison uses the name of the dashboard question's first variable against the
            // source question's variables.
            if (origQuestion == null || origQuestion.Variables.Any(variable => variable.Name == question.Variables.FirstOrDefault().Name && !variable.HasOpenEnd && variable.VariableTypeEnum == VariableType.Continuous))
            {
                return false;
            }
            var hasAnalysis = origQuestion.GetSetting<bool>("HasSentimentAnalysis");
            return dashboard.IsDashboardExist || hasAnalysis;
        }
        /// <summary>
        /// Finds the questions that share a SourceKey with an NPS question and whose variables are
        /// all open-end (at least one variable). It groups them by SourceKey and orders each group
        /// by Id. A single feedback question gets the default feedback text; three get the
        /// promoters, passives and detractors texts in Id order. Groups of any other size keep
        /// their current text.
        /// </summary>
        private void UpdateTextForNpsFeedbackQuestions(int surveyId,IQueryable<DashboardQuestion> npsQuestions, IQueryable<DashboardQuestion> questions)
        {
            var navigationQuestions = questions.Where(qn => npsQuestions.Any() && npsQuestions.Any(npsQn => qn.SourceKey == npsQn.SourceKey) && qn.Variables.Any() && qn.Variables.All(v => v.Type == VariableType.OpenEnd));
            if (!navigationQuestions.Any())
            {
                return;
            }
            foreach (var group in navigationQuestions.GroupBy(q => q.SourceKey))
            {
                var qns = group.OrderBy(qn => qn.Id).ToList();
                switch (qns.Count())
                {
                    case 1:
                        FetchNpsFeedbackQuestionTextFromSource(surveyId, qns[0], "DefaultFeedbackQuestion");
                        break;
                    case 3:
                        FetchNpsFeedbackQuestionTextFromSource(surveyId, qns[0], "PromotersFeedbackQuestion");
                        FetchNpsFeedbackQuestionTextFromSource(surveyId, qns[1], "PassivesFeedbackQuestion");
                        FetchNpsFeedbackQuestionTextFromSource(surveyId, qns[2], "DetractorsFeedbackQuestion");
                        break;
                }
            }
        }

        /// <summary>
        /// Opens a questionnaire context and finds the variable named by the feedback question's
        /// first variable SourceKey. It reads the requested translatable setting in the survey's
        /// default language and writes it into Text, or an empty string when the translation is
        /// absent. If the variable is not found, Text is left unchanged.
        /// </summary>
        private void FetchNpsFeedbackQuestionTextFromSource(int surveyId, DashboardQuestion feedbackQuestion,string questionSettingDefinitionName)
        {
            using (var qCtx = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Context.Session.User.Id))
            {
                var variableRow = qCtx.Variables.GetById(feedbackQuestion.Variables.First().SourceKey);
                var lang = qCtx.QuestionnaireVersion.SurveyOption.DefaultLanguage;
                if (variableRow != null)
                {
                    var questionRow = variableRow.Question;
                    // Each case reads the setting with the same name it matched. A name outside
                    // these four cases leaves Text unchanged.
                    switch (questionSettingDefinitionName)
                    {
                        case "DefaultFeedbackQuestion":
                            var defaultTranslationRow = questionRow.GetQuestionTranslatableSetting("DefaultFeedbackQuestion", lang);
                            feedbackQuestion.Text = defaultTranslationRow != null ? defaultTranslationRow.Text : "";
                            break;
                        case "PromotersFeedbackQuestion":
                            var promoterTranslationRow = questionRow.GetQuestionTranslatableSetting("PromotersFeedbackQuestion", lang);
                            feedbackQuestion.Text = promoterTranslationRow != null ? promoterTranslationRow.Text : "";
                            break;
                        case "PassivesFeedbackQuestion":
                            var passiveTranslationRow = questionRow.GetQuestionTranslatableSetting("PassivesFeedbackQuestion", lang);
                            feedbackQuestion.Text = passiveTranslationRow != null ? passiveTranslationRow.Text : "";
                            break;
                        case "DetractorsFeedbackQuestion":
                            var detractorTranslationRow = questionRow.GetQuestionTranslatableSetting("DetractorsFeedbackQuestion", lang);
                            feedbackQuestion.Text = detractorTranslationRow != null ? detractorTranslationRow.Text : "";
                            break;
                    }
                }
            }
        }
        public JsonNetGridActionResult GetDashboardQUestionStatus(int surveyId)
        {
            return new JsonNetGridActionResult(
                 DataContext.Current.AdvancedAnalytics.GetDashboardQuestionStatus(surveyId));
        }
        public JsonNetGridActionResult UpdateDashboardStatus(int surveyId, string questionName, bool isDashboardCreated, string status)
        {
            // Writes the status as sent by the client. The trailing argument is always null here,
            // and the response always reports success.
            DataContext.Current.SentimentData.SetDashboardStatus(surveyId, questionName, isDashboardCreated, status, null);
            return new JsonNetGridActionResult(new { success = true });
        }
        public JsonNetGridActionResult GetOpenEndAnswers(int surveyId, int variableId, DataTableParamsDTO tableParams, string topicName, FilterAnalytics filterAnalytics, int filterVariableId = 0)
        {
            // When no separate filter variable is given (0), the filter is resolved from the same
            // variable as the answers. For example, variableId 45 with filterVariableId 0 uses 45
            // for both.
            filterVariableId = filterVariableId != 0 ? filterVariableId : variableId;
            HandleFilterForOpenEndAnswers(surveyId, filterVariableId, filterAnalytics);
            return new JsonNetGridActionResult(DataContext.Current.AdvancedAnalytics.GetOpenEndedAnswers(surveyId, variableId, tableParams, topicName, filterAnalytics, Session.TimeZone, Session.ClientId));
        }

        /// <summary>
        /// Resolves the filter in priority order. Posted response-filter JSON is parsed into
        /// ResponseFilterDTO. If no JSON is posted and no response filter setting came in either,
        /// the filter settings stored for the variable are loaded. Posted settings with a response
        /// filter are left as they are. The method dereferences filterAnalytics at once, so callers
        /// must pass an instance.
        /// </summary>
        private void HandleFilterForOpenEndAnswers(int surveyId, int variableId, FilterAnalytics filterAnalytics)
        {
            if (!String.IsNullOrEmpty(filterAnalytics.ResponseFilterJSON))
            {
                filterAnalytics.ResponseFilterDTO = DashboardFilterHelper.ConvertJSONToResponseFilter(filterAnalytics.ResponseFilterJSON);
            }
            else if (filterAnalytics.FilterSettings == null || string.IsNullOrEmpty(filterAnalytics.FilterSettings.ResponseFilter))
            {
                var storedFilterSetting = DataContext.Current.AdvancedAnalytics.GetDashboardFiltersData(surveyId, variableId, Session.TimeZone);
                filterAnalytics.FilterSettings = storedFilterSetting.FilterSettings;
            }
        }
        /// <summary>
        /// For each grid question, it resets the stored status of questions without responses. It
        /// then reads the dashboard state and the source question's analysis settings into the row.
        /// Analysis runs synchronously for any question that has responses, has sentiment or topic
        /// analysis enabled, and has no dashboard yet.
        /// </summary>
        private void CheckAndUpdateTheDashboardStatus(IEnumerable<DashboardQuestion> questions, int surveyId)
        {
            foreach (var q in questions)
            {
                if (!q.HasResponses)
                {
                    var status = DataContext.Current.AdvancedAnalytics.DoesDashboardExistForQuestion(q, surveyId, q.Name);
                    string initalStatus = null;
                    // A question without responses keeps its existing non-completed status. A null
                    // status or "Completed" is written back as null, and the dashboard-created
                    // flag is set to false.
                    if (status.Status != null && !status.Status.Equals("Completed"))
                    {
                        initalStatus = status.Status;
                    }
                    DataContext.Current.SentimentData.SetDashboardStatus(surveyId, q.Name, false, initalStatus, null);
                }
                // The lookup is repeated after the possible reset above, so HasDashboard and
                // DashboardStatus reflect the value just written.
                var dashboard = DataContext.Current.AdvancedAnalytics.DoesDashboardExistForQuestion(q, surveyId, q.Name);

                var question = DataContext.Current.Question.GetQuestion(q.SourceKey);
                q.HasDashboard = dashboard.IsDashboardExist;
                q.DashboardStatus = dashboard.Status;
                q.HasSentimentAnalysis = question.GetSetting<bool>("HasSentimentAnalysis");
                q.HasTopicAnalysis = question.GetSetting<bool>("HasTopicAnalysis");
                // All three conditions are needed. A question with a dashboard, or with neither
                // analysis setting, is not re-analysed on each grid load.
                if (q.HasResponses && (q.HasSentimentAnalysis || q.HasTopicAnalysis) && !q.HasDashboard)
                {
                    var userId = DataContext.Current.UserId;
                    DataContext.Current.AdvancedAnalytics.RunSentimentAnalysisOnSingleQuesiton(surveyId, userId, question);
                }
            }

        }

        /// <summary>
        /// validates the results display language if language is not present in suvey languages, default language is updated in report configuration
        /// </summary>
        private string ValidateResultsDisplayLanguage(int surveyId, ReportConfiguration configuration, ResultsOptions options)
        {
            // Compares the configured language against the survey's languages, ignoring case under
            // the current culture. For example, "EN" matches "en".
            var availableLanguages = DataContext.Current.Survey.GetAvailableLanguages(surveyId);
            var resultsLanguageIsValid = availableLanguages.Any(lang => lang.Equals(options.Language, StringComparison.CurrentCultureIgnoreCase));
            if (!resultsLanguageIsValid)
            {
                // A language the survey no longer offers is replaced by the survey default and
                // saved to the configuration, so the next load finds a valid value.
                options.Language = DataContext.Current.Analyze.GetSurveyDefaultLanguage(surveyId);
                DataContext.Current.Analyze.Configurations.UpdateReportLanguage(configuration.Id, options.Language);
            }
            return options.Language;
        }
        public JsonNetGridActionResult CheckIfQuestionHasDashboardAndResponse(int surveyId, string variableName)
        {
            // Looks the dashboard up by variable name alone, with no question object. The result
            // picks one of four statuses, which is returned as the enum name string.
            var dashboard = DataContext.Current.AdvancedAnalytics.DoesDashboardExistForQuestion(null, surveyId, variableName);
            DashboardAvailbilityStatus status;
            // A missing record or zero results is reported as NoResponseAvailable before the
            // existing-dashboard check runs.
            if (dashboard == null || dashboard.ResultCount == 0)
            {
                status = DashboardAvailbilityStatus.NoResponseAvailable;
            }
            else if (dashboard.IsDashboardExist)
            {
                status = DashboardAvailbilityStatus.AlreadyCreated;
            }
            else
            {
                // Response data is queried only when records exist but no dashboard has been
                // created. That query decides between CanBeGenerate and DataNotAvailable.
                var hasResponse = DataContext.Current.Question.QuestionHasResponse(surveyId, variableName);
                status = hasResponse ? DashboardAvailbilityStatus.CanBeGenerate : DashboardAvailbilityStatus.DataNotAvailable;
            }
            return new JsonNetGridActionResult(status.ToString());
        }
        public JsonNetActionResult IsCreateOrUpdateAvailable(int surveyId, string questionName, bool hasTopicAnalysis = false)
        {
            // Uses the question's last dashboard update time to fetch on-demand responses.
            // Topic-only responses are checked only if there are no sentiment responses and topic
            // analysis was requested.
            var updatedDate= DataContext.Current.AdvancedAnalytics.GetDashboardQuestionUpdatedDateTime(surveyId, questionName);
            var isValid = DataContext.Current.AdvancedAnalytics.GetOnDemandOpenEndedQuestionResponses(updatedDate, surveyId, questionName).Count() > 0;
            if (!isValid && hasTopicAnalysis) {
                isValid = DataContext.Current.AdvancedAnalytics.GetOnDemandTopicOpenEndQuestionResponses(updatedDate, surveyId, questionName).Count() > 0;
            }
            return new JsonNetActionResult(isValid);
        }

        public JsonNetActionResult GetOnDemandDashboardQuestionResults(int surveyId, string questionName, int variableId, string updatedDate, string language, bool hasLanguageDetect = false, bool hasTopicAnalysis = false)
        {
            // The class filter only requires ViewDashboard, so creating a dashboard checks
            // CreateDashboard here and answers success false without doing anything else.
            if (!DataContext.Current.Security.HasPermission(Evsano.API.Enums.Security.AdvancedAnalytics.CreateDashboard, Session.User.Id))
            {
                return new JsonNetGridActionResult(new { success = false });
            }
            // The posted time is parsed with the server's current culture and read as the user's
            // local time. It is converted to UTC and turned back into a string with the current
            // culture before being passed to the data layer.
            updatedDate = TimeZoneInfo.ConvertTimeToUtc(DateTime.Parse(updatedDate) , Session.TimeZone).ToString();
            var responses = DataContext.Current.AdvancedAnalytics.GetOnDemandOpenEndedQuestionResponses(updatedDate, surveyId, questionName);
            // The licence check is sized by the number of sentiment responses. Topic-only
            // responses are not counted here.
            var hasRemainingLicenseForRealTimeSA = DataContext.Current.AdvancedAnalytics.HasRemainingLicenseCountForRealTimeSA(responses.Count());
            var userEmail = DataContext.Current.User.GetUser(DataContext.Current.UserId).Email;
            var surveyName = DataContext.Current.Survey.GetSurvey(surveyId).Name;

            var topicResponses = DataContext.Current.AdvancedAnalytics.GetOnDemandTopicOpenEndQuestionResponses(updatedDate, surveyId, questionName);
            // The topic-only request is sent before the licence result is acted on, so it goes out
            // even when the sentiment request will be refused below.
            if (hasTopicAnalysis && topicResponses.Count() > 0)
            {
                var sentimentReq = new SentimentRequest();
                var clientId = DataContext.Current.ClientId;
                var userId = DataContext.Current.UserId;
                sentimentReq.QuestionId = variableId;
                sentimentReq.QuestionName = questionName;
                sentimentReq.QuestionVersion = 0;
                sentimentReq.Language = language;
                sentimentReq.HasSentimentAnalysis = false;
                sentimentReq.HasTopicAPI = hasTopicAnalysis;
                sentimentReq.Responses = topicResponses;
                sentimentReq.SurveyMode = SentimentMode.RealTimeSA.ToString();
                sentimentReq.SurveyName = DataContext.Current.Survey.GetSurvey(surveyId).Name;
                sentimentReq.Source = Evsano.Data.SentimentAnalysis.SentimentAuthHelper.GetSentimentStoreApi();
                sentimentReq.CompletedResponsesCount = topicResponses.Count();
                // The notification email goes on the topic request only when no sentiment request
                // will follow. That is the case when there are zero sentiment responses or no
                // remaining licence; otherwise the sentiment request carries the email.
                sentimentReq.Email = responses.Count() == 0 || !hasRemainingLicenseForRealTimeSA ? userEmail : ""; // User Notification Email
                sentimentReq.SurveyId = surveyId;
                // Client and user ids are read on the request thread and passed into the
                // background call. The task is not awaited, so this action returns before the
                // analysis finishes and does not see its outcome.
                Task.Run(async () => {  await SentimentAPIAdapter.ExecuteSentimentAPI(sentimentReq, clientId, userId); });
            }
            // Without licence capacity the action reports failure, even though a topic request may
            // already be running.
            if (!hasRemainingLicenseForRealTimeSA)
            {
                return new JsonNetGridActionResult(new { success = false });
            }

            /* Set DashboardStatus as Completed if All responses are cleared*/
            if (DataContext.Current.AdvancedAnalytics.CheckForAllResponsesCleared(surveyId, questionName))
            {
                DataContext.Current.SentimentData.SetDashboardStatus(surveyId, questionName, false, DashboardStatus.Completed.ToString(), null);
            }
            // The language-detect choice is saved for the variable whether or not a sentiment
            // request follows.
            DataContext.Current.SentimentData.SetLanguageDetect(surveyId, variableId, hasLanguageDetect);
            if (string.IsNullOrEmpty(language))
            {
                language = DataContext.Current.Analyze.GetSurveyDefaultLanguage(surveyId);
            }
            // Call the API here
            if (responses.Count() > 0)
            {
                var clientId = DataContext.Current.ClientId;
                var userId = DataContext.Current.UserId;
                var sentiment = new SentimentRequest();
                sentiment.QuestionId = variableId;
                sentiment.QuestionName = questionName;
                sentiment.QuestionVersion = 0;
                sentiment.Language = language;
                sentiment.HasSentimentAnalysis = true;
                sentiment.HasTopicAPI = hasTopicAnalysis;
                sentiment.Responses = responses;
                sentiment.SurveyMode = SentimentMode.RealTimeSA.ToString();
                sentiment.Source = Evsano.Data.SentimentAnalysis.SentimentAuthHelper.GetSentimentStoreApi();
                sentiment.CompletedResponsesCount = responses.Count();
                sentiment.Email = userEmail;                                  // User Notification Email
                sentiment.SurveyId = surveyId;
                sentiment.SurveyName = surveyName;
                Task.Run(async () => { await SentimentAPIAdapter.ExecuteSentimentAPI(sentiment, clientId, userId); });
            }
            return new JsonNetActionResult(new { success = true, status = DashboardStatus.Initiated.ToString() });
        }

        private void UpdateSentimentDataQuestionNameFromResponses(List<ResponsesDTO> responses, SentimentData sentimentObject)
        {
            for(int i=0; i< sentimentObject.ResponsesList.Count(); i++)
            {
                sentimentObject.ResponsesList.ElementAt(i).QuestionName = responses.ElementAt(i).QuestionName;
            }
        }

        /// <summary>
        /// Resolves the filter, builds the topic list, then fills the sentiment, word-cloud, trend,
        /// colour, update-time, batch-status and licence parts of one ChartDTO. Topics are always
        /// ordered by total mentions, descending. For example, topics with totals 30, 12 and 4
        /// appear in that order.
        /// </summary>
        public JsonNetGridActionResult GetSentimentAnalysisGridResults(int surveyId, int variableId, string questionName, string topicName, FilterAnalytics filterAnalytics, bool updateConfig = false, int trendChartFrequencyOption = 1)
        {
            ChartDTO chartData = new ChartDTO();
            if (updateConfig)
            {
                // Records this variable as the user's selected question for text analysis before
                // loading data.
                DataContext.Current.AdvancedAnalytics.UpdateTextAnalysisConfiguration(Session.User.Id, surveyId, true, variableId); // select question 
            }
            // An applied filter with JSON is parsed and validated. Removal actions delete the
            // stored filter or custom filter. Any other action replaces the posted filter with the
            // one stored for the variable.
            if (filterAnalytics.FilterAction == "ApplyFilter" && !String.IsNullOrEmpty(filterAnalytics.ResponseFilterJSON))
            {

                filterAnalytics.ResponseFilterDTO = DashboardFilterHelper.ConvertJSONToResponseFilter(filterAnalytics.ResponseFilterJSON);
                AnalyzeFilterConverter.Validate(filterAnalytics.ResponseFilterDTO);
            }
            else if (filterAnalytics.FilterAction == "RemoveCustomFilter" || filterAnalytics.FilterAction == "RemoveFilterConfiguration")
            {
                HandleFilter(filterAnalytics);
            }
            else
            {
                filterAnalytics = DataContext.Current.AdvancedAnalytics.GetDashboardFiltersData(surveyId, variableId, Session.TimeZone);
            }
            // This check sees the action as set after the step above. For an otherwise-unhandled
            // action, that is the FilterAction of the stored record.
            if (filterAnalytics.FilterAction == "ApplyFilter")
            {
                var filteredSentimentTopicData = AdvancedAnalyticsHelper.GetDashboardFiltersSentimentTopicData(surveyId, variableId, DataContext.Current, filterAnalytics, Session.TimeZone, Session.ClientId);
                var filteredTopicsList = filteredSentimentTopicData.Select(x => x.TopicName).ToList();
                var topics = DataContext.Current.AdvancedAnalytics.GetDashboardTopicTableData(surveyId, variableId, filteredTopicsList).OrderByDescending(t=>t.Positive+t.Negative+t.Neutral).ToList();
                var enlargedTopicList = topics.Select(x => x.TopicName).ToList();
                // Saves the names of the topics shown, so later topic edits, the enlarged topic
                // view and the export work on the same subset.
                TempData["EnlargedTopicData"] = enlargedTopicList;
                chartData.Topics = topics;
            }
            else
            {
                // The stored filter is reloaded here, so after a removal the dashboard reflects
                // what remains saved.
                filterAnalytics = DataContext.Current.AdvancedAnalytics.GetDashboardFiltersData(surveyId, variableId, Session.TimeZone);
                // An Id of 0 means no filter record is stored. Topic data is rebuilt from
                // sentiment data, the full unfiltered list is returned, and the saved subset is
                // cleared.
                if (filterAnalytics.Id == 0)
                { // fix for deleted dashboards
                    AdvancedAnalyticsHelper.RecreateTopicDataFromSentimentData(surveyId, variableId, DataContext.Current, Session.TimeZone);
                    var topics = DataContext.Current.AdvancedAnalytics.GetDashboardTopicTableData(surveyId, variableId, null).OrderByDescending(t => t.Positive + t.Negative + t.Neutral).ToList();
                    TempData["EnlargedTopicData"] = null;
                    chartData.Topics = topics;
                }
                else
                {
                    var filteredSentimentTopicData = AdvancedAnalyticsHelper.GetDashboardFiltersSentimentTopicData(surveyId, variableId, DataContext.Current, filterAnalytics, Session.TimeZone, Session.ClientId);
                    var filteredTopicsList = filteredSentimentTopicData.Select(x => x.TopicName).ToList();
                    var topics = DataContext.Current.AdvancedAnalytics.GetDashboardTopicTableData(surveyId, variableId, filteredTopicsList).OrderByDescending(t => t.Positive + t.Negative + t.Neutral).ToList();
                    var enlargedTopicList = topics.Select(x => x.TopicName).ToList();
                    TempData["EnlargedTopicData"] = enlargedTopicList;
                    chartData.Topics = topics;
                }
            }

            chartData.FilterAnalytics = filterAnalytics;
            chartData.Text = DataContext.Current.AdvancedAnalytics.GetResponseTextForWordCloud(surveyId, variableId, topicName, filterAnalytics, Session.TimeZone, Session.ClientId);
            var sentiment = DataContext.Current.AdvancedAnalytics.GetDashboardSentimentPerformance(surveyId, variableId, topicName, filterAnalytics, Session.TimeZone);
            chartData.Sentiment = sentiment;
            chartData.SentimentTrendData = DataContext.Current.AdvancedAnalytics.GetSentimentTrendData(surveyId, variableId, filterAnalytics, Session.TimeZone, trendChartFrequencyOption);
            var updatedDateTime = DataContext.Current.AdvancedAnalytics.GetDashboardQuestionUpdatedDateTime(surveyId, questionName);
            // The stored update time is parsed with the current culture, treated as UTC, converted
            // to the user's time zone and formatted in the current culture.
            chartData.UpdatedDateTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.Parse(updatedDateTime), Session.TimeZone).ToString();
            chartData.ColorScheme = DataContext.Current.AdvancedAnalytics.GetSentimentDashboardColorScheme(variableId, surveyId);
            var wordCloudConfig = DataContext.Current.AdvancedAnalytics.GetWordCloudConfig(surveyId, variableId);
            chartData.WordCloudConfig = wordCloudConfig;
            var dashboard = DataContext.Current.AdvancedAnalytics.DoesDashboardExistForQuestion(null, surveyId, questionName);
            chartData.BatchUpdate = dashboard.BatchStatus;
            chartData.TopicBatchStatus = dashboard.TopicBatchStatus;
            // Reports whether at least one unit of the Ai1 licence counter is still available, so
            // the client can enable or disable a new run.
            chartData.HasRemainingLicense = DataContext.Current.License.Check(LicenseCounterType.Ai1, 1);
            return new JsonNetGridActionResult(chartData);
        }

        private void HandleFilter(FilterAnalytics filterAnalytics)
        {
            // Each removal needs both the matching action and a positive id. A zero id makes the
            // removal a no-op.
            if (filterAnalytics.FilterAction == "RemoveFilterConfiguration" && filterAnalytics.Id > 0)
            {
                DataContext.Current.AdvancedAnalytics.RemoveDashboardFilters(filterAnalytics.Id);
            }
            if (filterAnalytics.FilterAction == "RemoveCustomFilter" && filterAnalytics.CustomFilterId > 0)
            {
                DataContext.Current.AdvancedAnalytics.RemoveDashboardCustomFilter(filterAnalytics.CustomFilterId);
            }
        }

        public JsonNetActionResult GetSentimentTrendData(int surveyId, int variableId, FilterAnalytics filterAnalytics, int frequencyOption)
        {
            var chartData = new ChartDTO();
            // Uses the filter exactly as posted. Unlike the grid action, no stored filter is
            // resolved here.
            chartData.SentimentTrendData = DataContext.Current.AdvancedAnalytics.GetSentimentTrendData(surveyId, variableId, filterAnalytics, Session.TimeZone, frequencyOption);
            chartData.ColorScheme = DataContext.Current.AdvancedAnalytics.GetSentimentDashboardColorScheme(variableId, surveyId);
            return new JsonNetActionResult(chartData);
        }

        public JsonNetActionResult AddDashboardCustomFilter(int surveyId, int variableId, FilterAnalytics filterAnalytics)
        {
            // Copies the posted response-filter JSON into the settings being saved, but only when
            // both the JSON and the settings object are present.
            if (filterAnalytics != null && !String.IsNullOrEmpty(filterAnalytics.ResponseFilterJSON) && filterAnalytics.FilterSettings != null)
            {
                filterAnalytics.FilterSettings.ResponseFilter = filterAnalytics.ResponseFilterJSON;
            }
            return new JsonNetActionResult(DataContext.Current.AdvancedAnalytics.AddDashboardCustomFilter(surveyId, variableId, filterAnalytics, Session.User.Id, Session.TimeZone));
        }

        public JsonNetActionResult GetDashboardCustomFilters()
        {
            return new JsonNetActionResult(DataContext.Current.AdvancedAnalytics.GetDashboardCustomFilters());
        }

        public JsonNetActionResult GetCustomFilterSetting(int customFilterId)
        {
            // Dates are formatted only when a filter is found. Null dates stay null through the
            // conditional access.
            var filterAnalytics = DataContext.Current.AdvancedAnalytics.GetCustomFilterSetting(customFilterId, Session.TimeZone);
            if (filterAnalytics != null)
            {
                // Only the exact culture name "fr" selects the day-first pattern. Regional names
                // such as "fr-CA" use the month-first one.
                if (CultureInfo.CurrentUICulture.Name == "fr")
                {
                    filterAnalytics.FormattedFromDate = filterAnalytics.FromDate?.ToString(FrCultureDateTime, CultureInfo.InvariantCulture);
                    filterAnalytics.FormattedToDate = filterAnalytics.ToDate?.ToString(FrCultureDateTime, CultureInfo.InvariantCulture);
                }
                else
                {
                    filterAnalytics.FormattedFromDate = filterAnalytics.FromDate?.ToString(EnCultureDateTime, CultureInfo.InvariantCulture);
                    filterAnalytics.FormattedToDate = filterAnalytics.ToDate?.ToString(EnCultureDateTime, CultureInfo.InvariantCulture);
                }
            }
            return new JsonNetActionResult(filterAnalytics);
        }

        public JsonNetGridActionResult GetSentimentTopicData(int surveyId, int variableId, int filterVariableId, FilterAnalytics filterAnalytics = null)
        {
            // Resolves the filter from filterVariableId as passed, then limits the topic table to
            // the topics in the filtered sentiment data. This action does not touch the saved
            // topic subset.
            HandleFilterForOpenEndAnswers(surveyId, filterVariableId, filterAnalytics);
            var filteredSentimentTopicData = AdvancedAnalyticsHelper.GetDashboardFiltersSentimentTopicData(surveyId, variableId, DataContext.Current, filterAnalytics, Session.TimeZone, Session.ClientId);
            var filteredTopicsList = filteredSentimentTopicData.Select(x => x.TopicName).ToList();
            var filteredTopics = DataContext.Current.AdvancedAnalytics.GetDashboardTopicTableData(surveyId, variableId, filteredTopicsList);
            return new JsonNetGridActionResult(filteredTopics.OrderByDescending(t=>t.Positive+t.Negative+t.Neutral).ToList());   
        }
        private List<TopicDTO> GetTopicDataData(IEnumerable<TopicDataTable> topicTable)
        {
            var topics = new List<TopicDTO>();
            foreach (var row in topicTable)
            {
                var topic = new TopicDTO();
                topic.Negative = row.NegativeCount;
                topic.Positive = row.PositiveCount;
                topic.Neutral = row.NeutralCount;
                topic.TopicName = row.TopicName;
                topics.Add(topic);
            }
            return topics;
        }
        public JsonNetGridActionResult GetSentimentDashboardColorScheme(int surveyId, int variableId)
        {
            return new JsonNetGridActionResult(
                DataContext.Current.AdvancedAnalytics.GetSentimentDashboardColorScheme(variableId, surveyId));
        }
        public JsonNetGridActionResult GetSentimentAnalysisCounts(int surveyId, int variableId, FilterAnalytics filterAnalytics = null, int filterVariableId = 0)
        {
            filterVariableId = filterVariableId != 0 ? filterVariableId : variableId;
            // Defaults the filter variable as GetOpenEndAnswers does, then requests sentiment
            // counts with an empty topic name.
            HandleFilterForOpenEndAnswers(surveyId, filterVariableId, filterAnalytics);
            return new JsonNetGridActionResult(
                DataContext.Current.AdvancedAnalytics.GetDashboardSentimentPerformance(surveyId, variableId, string.Empty, filterAnalytics, Session.TimeZone));
        }

        private void GenerateRequestAndExecuteStoreAPI(SentimentData sentiment, SentimentData topics, Evsano.Data.DataContext currentDataContext, bool isDashboardStatusUpdateReq = true)
        {
            var sentimentResponse = sentiment.ResponsesList.ToList();

            for (var i = 0; i < sentimentResponse.Count; i++)
            {
                var senti = sentimentResponse.ElementAt(i);
                senti.TopicTableAnalyticsValue = Regex.Replace(topics.ResponsesList.ElementAt(i).TopicTableAnalyticsValue.ToString(), @"\r\n?|\n", "");
                senti.TopicTableAnalyticsValue = Regex.Replace(senti.TopicTableAnalyticsValue.ToString(), @"([^\w])([ ]+)([^\w])','\1\3','g'", "");
                // for topic analytics
                senti.TopicTableAnalyticsValue = Regex.Replace(senti.TopicTableAnalyticsValue.ToString(), @"([^\w])([ ]+)([^\w])','\1\3','g'", "").Replace(@"\", @"").Replace(@"\""", @"''");
                senti.AspectAnalyticsValue = Regex.Replace(topics.ResponsesList.ElementAt(i).AspectAnalyticsValue.ToString(), @"\r\n?|\n", "");
                senti.AspectAnalyticsValue = Regex.Replace(senti.AspectAnalyticsValue.ToString(), @"\s+", "").Replace(@"\", @"").Replace(@"\""", @"''");
            }
            sentiment.TopicsList = topics.TopicsList;
            var responseList = new SentimentDataDTO()
            {
                SurveyId = sentiment.SurveyId,
                VariableId = sentiment.QuestionId,
                Language = sentiment.Language,
                ResponsesList = sentiment.ResponsesList.Select(x => new ResponseDTO()
                {
                    RespondentId = x.RespondentId,
                    ResponseText = x.ResponseText,
                    ResponseMatrix = x.ResponseMatrix,
                    ResponseMention = x.ResponseMention,
                    QuestionName = x.QuestionName,
                    SentimentAnalytics = x.SentimentAnalyticsValue,
                    TopicTableAnalytics = x.TopicTableAnalyticsValue.ToString(),
                    AspectAnalytics = x.AspectAnalyticsValue.ToString()
                }),
                TopicsList = sentiment.TopicsList.Select(x => new TopicDataTable()
                {
                    TopicName = x.TopicName,
                    QuestionName = x.QuestionName,
                    PositiveCount = x.PositiveCount,
                    NegativeCount = x.NegativeCount,
                    NeutralCount = x.NeutralCount,
                    VariableId = x.VariableId
                })
            };

            currentDataContext.SentimentData.SaveSentimentData(responseList);
            if (isDashboardStatusUpdateReq)
            {
                currentDataContext.SentimentData.SetDashboardStatus(responseList.SurveyId, responseList.QuestionName, true, DashboardStatus.Completed.ToString(), null);
            }
        }

        public JsonNetActionResult GetSentimentPerformanceData(int surveyId, int variableId, string topicName, FilterAnalytics filterAnalytics)
        {
            var edit = new SentimentEditModel();
            // Only posted JSON is parsed here; the stored filter is not loaded when the JSON is
            // absent.
            if (!string.IsNullOrEmpty(filterAnalytics.ResponseFilterJSON))
            {
                filterAnalytics.ResponseFilterDTO = DashboardFilterHelper.ConvertJSONToResponseFilter(filterAnalytics.ResponseFilterJSON);
            }
            edit.SentimentList = DataContext.Current.AdvancedAnalytics.GetDashboardSentimentPerformance(surveyId, variableId, topicName, filterAnalytics, Session.TimeZone);
            edit.DashboardColorScheme = DataContext.Current.AdvancedAnalytics.GetSentimentDashboardColorScheme(variableId, surveyId);
            return new JsonNetActionResult(edit);
        }

        public JsonNetActionResult GetWordCloudData(int surveyId, int variableId, string topicName, FilterAnalytics filterAnalytics)
        {
            var wordCloudModel = new WordCloudModel();
            if (!string.IsNullOrEmpty(filterAnalytics.ResponseFilterJSON))
            {
                filterAnalytics.ResponseFilterDTO = DashboardFilterHelper.ConvertJSONToResponseFilter(filterAnalytics.ResponseFilterJSON);
            }
            // Word text and word-cloud configuration come back together so the client can redraw
            // in one step.
            wordCloudModel.Text = DataContext.Current.AdvancedAnalytics.GetResponseTextForWordCloud(surveyId, variableId, topicName, filterAnalytics, Session.TimeZone, Session.ClientId);
            wordCloudModel.Config = DataContext.Current.AdvancedAnalytics.GetWordCloudConfig(surveyId, variableId);
            return new JsonNetActionResult(wordCloudModel);
        }

        public JsonNetActionResult GetTopicDataData(int surveyId, int variableId)
        {
            var topicsEdit = new TopicsEditModel();
            // Reading TempData marks the entry for removal at the end of the request. Assigning it
            // again keeps the subset for the next request. A null entry is passed straight to the
            // topic query.
            var enlargedTopicData = TempData["EnlargedTopicData"] as List<string>;
            if (enlargedTopicData != null)
            {
                TempData["EnlargedTopicData"] = enlargedTopicData;
            }
            topicsEdit.Topics = DataContext.Current.AdvancedAnalytics.GetDashboardTopicTableData(surveyId, variableId, enlargedTopicData).OrderByDescending(t => t.Positive + t.Negative + t.Neutral).ToList();
            topicsEdit.DashboardColorScheme = DataContext.Current.AdvancedAnalytics.GetSentimentDashboardColorScheme(variableId, surveyId);
            return new JsonNetActionResult(topicsEdit);
        }

        public ViewResult ConfirmDashboardCreate(string type, bool hasLanguageDetect, string surveyLanguages)
        {
            DashboardConfirmDialog confirmModalOjb = new DashboardConfirmDialog();
            confirmModalOjb.HasLanguageDetect = hasLanguageDetect;
            confirmModalOjb.Type = type;
            // Upper-cases the comma list and splits it. For example, "en,fr" becomes "EN" and
            // "FR".
            confirmModalOjb.SurveyLanguages = surveyLanguages.ToUpper().Split(',');
            return View(confirmModalOjb);
        }

        /// <summary>
        /// Builds the model for the partial named by viewName. The filter is made from the
        /// sentiment type, the action and a date range derived from the from/to values and
        /// lastActivityType in the user's time zone. Posted JSON is kept both parsed and raw.
        /// </summary>
        public ViewResult GetChartData(int surveyId, int variableId, string viewName, string topicName, string sentimentType, DateTime? fromDate, DateTime? toDate, string filterAction, bool hasEdit = false, string questionName = "", int questionId = 0, string sentimentCategory = "", string language = "en", string topicSearch = "", string responseFilterJSON = "", OptionLastActivityType lastActivityType = OptionLastActivityType.LastMonth)
        {
            var editModel = new EditAdvancedAnalyticsModels()
            {
                ViewName = viewName,
                VariableId = variableId,
                TopicName = topicName,
                HasEdit = hasEdit,
                SurveyLanguage = language,
                QuestionId = questionId,
                QuestionName = questionName,
                SentimentCategory = sentimentCategory,
                TopicSearch = topicSearch,
                CanModifyDashboard = DataContext.Current.Security.HasPermission(Evsano.API.Enums.Security.AdvancedAnalytics.ModifyDashboard, Session.User.Id)
            };
            var filterAnalytics = new FilterAnalytics()
            {
                SentimentType = sentimentType,
                FilterAction = filterAction
            };
            DashboardFiltersHelper.SetLastActivityDatesValuesBasedOnFilterSelection(filterAnalytics, fromDate, toDate, lastActivityType, Session.TimeZone);
            editModel.FilterAnalytics = filterAnalytics;
            if (!String.IsNullOrEmpty(responseFilterJSON))
            {
                editModel.FilterAnalytics.ResponseFilterDTO = DashboardFilterHelper.ConvertJSONToResponseFilter(responseFilterJSON);
                editModel.FilterAnalytics.ResponseFilterJSON = responseFilterJSON;
            }
            // For the "OpenAndAnswers" view, the counts are found by matching Category against the
            // localized Positive, Neutral and Negative labels. A category that is absent counts as
            // 0, and the colour scheme is passed as a JSON string.
            if (editModel.ViewName.Equals("OpenAndAnswers"))
            {
                var sentimentList = DataContext.Current.AdvancedAnalytics.GetDashboardSentimentPerformance(surveyId, variableId, topicName, editModel.FilterAnalytics, Session.TimeZone);
                var positiveChart = sentimentList.FirstOrDefault(x => x.Category.Equals(Resources.Labels.Positive));
                var neutralChart = sentimentList.FirstOrDefault(x => x.Category.Equals(Resources.Labels.Neutral));
                var negativeChart = sentimentList.FirstOrDefault(x => x.Category.Equals(Resources.Labels.Negative));
                var colorScheme = DataContext.Current.AdvancedAnalytics.GetSentimentDashboardColorScheme(variableId, surveyId);
                editModel.ColorScheme = JsonConvert.SerializeObject(colorScheme);
                editModel.PositiveCount = positiveChart?.Value ?? 0;
                editModel.NeutralCount = neutralChart?.Value ?? 0;
                editModel.NegativeCount = negativeChart?.Value ?? 0;
            }
            return View(viewName, editModel);
        }
        [AdvancedAnalyticsAuthorizationFilter(Evsano.API.Enums.Security.AdvancedAnalytics.ModifyDashboard)]
        public JsonNetActionResult UpdateOpenAndAnswers(List<ResponseAnalytics> responseData, int surveyId, int variableId, string questionName, FilterAnalytics filterAnalytics, int questionId, string topicName = "", bool isResponseEdited = false)
        {

            // Saves the edits first, then reads sentiment performance. The counts returned reflect
            // the edit but not any re-analysis started below.
            DataContext.Current.SentimentData.ModifySentimentFromDashboard(responseData, surveyId, variableId, questionName, isResponseEdited);
            var sentimentList = DataContext.Current.AdvancedAnalytics.GetDashboardSentimentPerformance(surveyId, variableId, topicName, filterAnalytics, Session.TimeZone);
            if (isResponseEdited && responseData.Count() > 0)
            {
                /* check response has sentiment or topics are needed to call API if Respodent not having any sentiment / topics*/
                var question = DataContext.Current.Question.GetQuestion(questionId);
                var hasSentimentAnalysis = question.GetSetting<bool>("HasSentimentAnalysis");
                var hasMsa = question.GetSetting<bool>("HasMSA");
                var hasTopicAnalysis = question.GetSetting<bool>("HasTopicAnalysis");
                // Checks existing analysis for the first edited respondent only. The first flag is
                // checked alongside the sentiment setting, and the second stands in for the topic
                // setting when that setting is off.
                List<bool> respondentSentimentAndTopics = DataContext.Current.SentimentData.CheckRespondentHasSentiment(surveyId, responseData.ElementAt(0).RespondentId,variableId);
                if (!hasTopicAnalysis)
                {
                    hasTopicAnalysis = respondentSentimentAndTopics.ElementAt(1);
                }
                // Re-analysis is sent only if the question has sentiment or topic analysis
                // enabled, or the respondent already has results. It uses the survey's default
                // language.
                if (hasSentimentAnalysis || hasTopicAnalysis || respondentSentimentAndTopics.ElementAt(0))
                {
                    ExecuteSentimentApi(responseData, surveyId, questionName, variableId, hasSentimentAnalysis, hasTopicAnalysis, hasMsa, question.Block.Questionnaire.SurveyOption.DefaultLanguage);
                }
            }
            return new JsonNetActionResult(new { success = true, sentimentList = sentimentList });
        }

        /// <summary>
        /// Splits the edited answers into blank and non-blank. Each blank answer is saved at once
        /// as an empty sentiment record. Each non-blank answer loads the respondent's stored
        /// response and replaces its text. The non-blank set is then sent in BatchUpdate mode as a
        /// background task that is not awaited.
        /// </summary>
        private void ExecuteSentimentApi(List<ResponseAnalytics> responseData, int surveyId, string questionName, int variableId, bool hasSentiment, bool hasTopics, bool hasMsa, string defaultLanguage)
        {
            var resps = new List<ResponsesDTO>();
            foreach (var response in responseData)
            {
                if (string.IsNullOrEmpty(response.ResponseText) || string.IsNullOrWhiteSpace(response.ResponseText))
                {
                    DataContext.Current.SentimentData.SaveSentimentWithEmptyResponses(surveyId, variableId, questionName, response.RespondentId, (int) QuestionTypes.OpenEndAnswer, (int) SentimentMode.RealTimeSA, defaultLanguage, "", false, false);
                }
                else
                {
                    // Assumes a stored response exists for every respondent with non-blank edited
                    // text, and takes the first one returned.
                    var resp = DataContext.Current.AdvancedAnalytics.GetOpenEndedQuestionResponsesByRespondentId(questionName, surveyId, response.RespondentId).ElementAt(0);
                    resp.ResponseText = response.ResponseText;
                    resps.Add(resp);
                }
            }
            if (resps.Count() > 0)
            {
                var sentiment = new SentimentRequest();
                var clientId = DataContext.Current.ClientId;
                var userId = DataContext.Current.UserId;
                sentiment.SurveyId = surveyId;
                sentiment.QuestionId = variableId;
                sentiment.QuestionName = questionName;
                sentiment.Responses = resps;
                sentiment.SurveyMode = SentimentMode.BatchUpdate.ToString();
                // The store address comes from the SentimentStoreUrl application setting and falls
                // back to a built-in default when the key is absent.
                sentiment.Source = ConfigManager.ApplicationConfig.GetString("SentimentStoreUrl", "https://sentiment-store.example/SentimentAnalysis.WebAPI/sentiment/store");
                sentiment.QuestionVersion = 0;
                // Language detection follows the question's HasMSA setting rather than a value
                // posted by the client.
                sentiment.HasLanguageDetect = hasMsa;
                sentiment.HasSentimentAnalysis = hasSentiment;
                sentiment.HasTopicAPI = hasTopics;
                sentiment.Language = defaultLanguage;
                sentiment.CompletedResponsesCount = resps.Count();
                Task.Run(async () => { await SentimentAPIAdapter.ExecuteSentimentAPI(sentiment, clientId, userId); });
            }
        }

        [AdvancedAnalyticsAuthorizationFilter(Evsano.API.Enums.Security.AdvancedAnalytics.ModifyDashboard)]
        public JsonNetActionResult EditSentimentPerformance(SentimentEditModel data)
        {
            DataContext.Current.AdvancedAnalytics.SetSentimentPerformanceConfig(data);
            return new JsonNetActionResult(new { success = true });
        }

        [AdvancedAnalyticsAuthorizationFilter(Evsano.API.Enums.Security.AdvancedAnalytics.ModifyDashboard)]
        public JsonNetActionResult CombineTopics(int surveyId, int[] topicsIds, string[] topicsNames, string[] keywordsNames, int variableId, int positiveCount, int negativeCount, int neutralCount, int[] combinedTopicIds)
        {
            // Keeps the saved topic subset alive, so the returned table matches what the dashboard
            // is showing.
            var enlargedTopicData = TempData["EnlargedTopicData"] as List<string>;
            if (enlargedTopicData != null)
            {
                TempData["EnlargedTopicData"] = enlargedTopicData;
            }
            var topicsEdit = new TopicsEditModel();
            // The source topics, and any previously combined topics, are deactivated before the
            // combined topic is written with the counts the client supplied.
            AdvancedAnalyticsHelper.DeactivateTopicsByIds(surveyId, topicsIds, combinedTopicIds, DataContext.Current);
            DataContext.Current.AdvancedAnalytics.CombineTopics(surveyId, topicsNames, keywordsNames, variableId, positiveCount, negativeCount, neutralCount);
            topicsEdit.Topics = DataContext.Current.AdvancedAnalytics.GetDashboardTopicTableData(surveyId, variableId, enlargedTopicData).OrderByDescending(t => t.Positive + t.Negative + t.Neutral).ToList();
            topicsEdit.DashboardColorScheme = DataContext.Current.AdvancedAnalytics.GetSentimentDashboardColorScheme(variableId, surveyId);
            return new JsonNetActionResult(topicsEdit);
        }
        /// <summary>
        /// Stores the current name in SelectedTopicForEdit, so the POST can tell which name is
        /// being replaced in the saved topic subset.
        /// </summary>
        public ViewResult EditTopic(int surveyId, int topicId, string topicName, string topicKeyword, int variableId)
        {
            var editModel = new EditAdvancedAnalyticsModels()
            {
                TopicId = topicId,
                TopicName = topicName,
                SurveyId = surveyId,
                VariableId = variableId,
                SelectedTopicKeywordForEdit = topicKeyword,
                HasEdit = true,
                SelectedTopicForEdit = topicName,


            };
            // The GET always starts in the success state; the POST sets it to false on a duplicate
            // name.
            ViewData["actionSuccess"] = true;
            return View(editModel);
        }

        [HttpPost, CloseDialogFilter]
        public ActionResult EditTopic(EditAdvancedAnalyticsModels topicsEditModel)
        {
            var enlargedTopicData = TempData["EnlargedTopicData"] as List<string>;

            // The duplicate check runs against the topic list for the saved subset. It uses an
            // exact, case-sensitive name match.
            var topics = DataContext.Current.AdvancedAnalytics.GetDashboardTopicTableData(topicsEditModel.SurveyId, topicsEditModel.VariableId, enlargedTopicData).OrderByDescending(t => t.Positive + t.Negative + t.Neutral).ToList();
            if (topics.Any(x => x.TopicName == topicsEditModel.TopicName))
            {
                ViewData["actionSuccess"] = false;
                // A model error with an empty key and message marks the state invalid and returns
                // the edit partial again, without renaming anything.
                ModelState.AddModelError("","");
                return PartialView("EditTopic", topicsEditModel);
            }
            AdvancedAnalyticsHelper.EditTopicName(topicsEditModel, DataContext.Current);
            var editModel = new EditAdvancedAnalyticsModels()
            {
                ViewName = "Topics",
                VariableId = topicsEditModel.VariableId,
                TopicName = topicsEditModel.TopicName,
                SelectedTopicKeywordForEdit = topicsEditModel.SelectedTopicKeywordForEdit,
                HasEdit = true
            };
            ViewData["actionSuccess"] = true;
            // After a rename, each saved topic name has the old name replaced with the new one
            // through String.Replace, so the subset keeps pointing at the renamed topic. Without
            // an old name, the subset is stored again unchanged.
            if (topicsEditModel.SelectedTopicForEdit != null )
            {        
                if (enlargedTopicData != null)
                {
                    var updLargedTopicData = enlargedTopicData.Select(x => x.Replace(topicsEditModel.SelectedTopicForEdit, topicsEditModel.TopicName)).ToList();
                    TempData["EnlargedTopicData"] = updLargedTopicData;
                }
            }
            else if (enlargedTopicData != null)
            {
                TempData["EnlargedTopicData"] = enlargedTopicData;
            }
            return View("Topics", editModel);
        }

        [AdvancedAnalyticsAuthorizationFilter(Evsano.API.Enums.Security.AdvancedAnalytics.ModifyDashboard)]
        public JsonNetActionResult SaveOrUpdateWordCloudConfig(EditWordCloudModel data)
        {
            DataContext.Current.AdvancedAnalytics.SaveOrUpdateWordCloudConfig(data);
            return new JsonNetActionResult(new { success = true });
        }

        [AdvancedAnalyticsAuthorizationFilter(Evsano.API.Enums.Security.AdvancedAnalytics.ModifyDashboard)]
        public JsonNetActionResult RollbackTopicCombination(int surveyId, int variableId, int topicId, string topicsKeywords)
        {
            var enlargedTopicData = TempData["EnlargedTopicData"] as List<string>;
            if (enlargedTopicData != null)
            {
                TempData["EnlargedTopicData"] = enlargedTopicData;
            }
            var topicsEdit = new TopicsEditModel();
            // Undoes a combination for the given topic and keywords, then reloads the table
            // limited to the saved subset.
            DataContext.Current.SentimentData.RollbackTopicCombination(surveyId, variableId, topicId, topicsKeywords);
            topicsEdit.Topics = DataContext.Current.AdvancedAnalytics.GetDashboardTopicTableData(surveyId, variableId, enlargedTopicData).OrderByDescending(t => t.Positive + t.Negative + t.Neutral).ToList();
            topicsEdit.DashboardColorScheme = DataContext.Current.AdvancedAnalytics.GetSentimentDashboardColorScheme(variableId, surveyId);
            return new JsonNetActionResult(topicsEdit);
        }

        [AdvancedAnalyticsAuthorizationFilter(Evsano.API.Enums.Security.AdvancedAnalytics.ModifyDashboard)]
        public JsonNetActionResult DeleteTopics(int surveyId, int variableId, int[] topicsIds, int[] combinedTopicIds)
        {
            var enlargedTopicData = TempData["EnlargedTopicData"] as List<string>;
            if (enlargedTopicData != null)
            {
                TempData["EnlargedTopicData"] = enlargedTopicData;
            }
            var topicsEdit = new TopicsEditModel();
            // Deletion is done by deactivating the selected and combined topic ids. The refreshed
            // table is returned in the same shape as CombineTopics.
            AdvancedAnalyticsHelper.DeactivateTopicsByIds(surveyId, topicsIds, combinedTopicIds, DataContext.Current);
            topicsEdit.Topics = DataContext.Current.AdvancedAnalytics.GetDashboardTopicTableData(surveyId, variableId, enlargedTopicData).OrderByDescending(t => t.Positive + t.Negative + t.Neutral).ToList();
            topicsEdit.DashboardColorScheme = DataContext.Current.AdvancedAnalytics.GetSentimentDashboardColorScheme(variableId, surveyId);
            return new JsonNetActionResult(topicsEdit);
        }

        public JsonNetGridActionResult SaveImagesForExportExcel(int surveyId, int sentimentChartType, string imageContent, Guid? inputRequestId)
        {
            // Stores the image content for the chart type and returns a request id. ExportToExcel
            // needs that id to fetch the trend image.
            return new JsonNetGridActionResult(new { requestId = DataContext.Current.SentimentData.SaveImagesForSentimentReportGeneration(surveyId, sentimentChartType, imageContent, inputRequestId) });
        }

        public ActionResult ExportToExcel(int surveyId, int variableId, string questionName, string questionDesc, string surveyName, string topicName, string filterFromDate, string filterToDate, string filterSentimentType, Guid requestId, OptionLastActivityType lastActivityType = OptionLastActivityType.LastMonth)
        {
            var helper = new SentimentAnalysisExportHelper();
            var aposeLicense = new Aspose.Cells.License();
            // Applies the Aspose.Cells licence from a file name before the workbook is created.
            aposeLicense.SetLicense("Aspose.cells.lic");
            var workbook = new Workbook();
            var style = workbook.CreateStyle();
            style.Font.Name = "Open Sans";
            style.Font.Size = 10;

            // Sets Open Sans at size 10 as the default style for every sheet added afterwards.
            workbook.DefaultStyle = style;
            /* Step: Pull the Selected Image Blob */
            MemoryStream ms = new MemoryStream(DataContext.Current.SentimentData.GetImagesForSentimentReportGeneration(surveyId, requestId).SentimentTrendImage);
            var filterAnalytics = new FilterAnalytics()
            {
                SentimentType = filterSentimentType
            };
            // Empty date strings become null. Non-empty ones are parsed with the current culture
            // before the date range is set in the user's time zone.
            DashboardFiltersHelper.SetLastActivityDatesValuesBasedOnFilterSelection(filterAnalytics, !String.IsNullOrEmpty(filterFromDate) ? DateTime.Parse(filterFromDate) : (DateTime?)null, !String.IsNullOrEmpty(filterToDate) ? DateTime.Parse(filterToDate) : (DateTime?)null, lastActivityType, Session.TimeZone);
            // Removes the default first sheet, so the file holds the open-end answers, topics and
            // trend sheets in that order.
            workbook.Worksheets.RemoveAt(0);
            AddOpenEndAnswersWorkSheet(workbook, surveyId, surveyName, variableId, questionName, topicName, filterAnalytics);
            AddTopicsWorksheet(workbook, surveyId, surveyName, variableId, questionName, filterAnalytics);
            helper.AddSentimentTrendWorkSheet(workbook, surveyId, surveyName, variableId, questionName, questionDesc, ms, filterAnalytics, Session.TimeZone);
            byte[] workbookArray;
            using (MemoryStream m = new MemoryStream())
            {
                workbook.Save(m, SaveFormat.Xlsx);
                // The stream is rewound before reading, so the whole saved workbook is copied into
                // an array the size of the stream.
                m.Seek(0, SeekOrigin.Begin);
                workbookArray = new byte[m.Length];
                m.Read(workbookArray, 0, workbookArray.Length);
            }
            return File(workbookArray, "application/vnd.ms-excel", Labels.TextAnalysisExcelExport_FileName);
        }
        /// <summary>
        /// Writes a header row in A1:I1, then one row per answer from row 2. Topics are split into
        /// positive, neutral and negative columns, in that column order.
        /// </summary>
        private void AddOpenEndAnswersWorkSheet(Workbook workbook, int surveyId, string surveyName, int variableId, string questionName, string topicName, FilterAnalytics filterAnalytics)
        {
            var ws = workbook.Worksheets.Add(Labels.TextAnalysisExcelExport_OpenEndAnswerSheet);
            ws.Cells[$"A1"].PutValue(Labels.TextAnalysisExcelExport_SurveyName);
            ws.Cells[$"B1"].PutValue(Labels.TextAnalysisExcelExport_SurveyID);
            ws.Cells[$"C1"].PutValue(Labels.TextAnalysisExcelExport_QuestionName);
            ws.Cells[$"D1"].PutValue(Labels.RespondentId);
            ws.Cells[$"E1"].PutValue(Labels.TextAnalysisExcelExport_Response);
            ws.Cells[$"F1"].PutValue(Labels.TextAnalysisExcelExport_Sentiment);
            ws.Cells[$"G1"].PutValue($"{Labels.Positive} {Labels.Topics}");
            ws.Cells[$"H1"].PutValue($"{Labels.Neutral} {Labels.Topics}");
            ws.Cells[$"I1"].PutValue($"{Labels.Negative} {Labels.Topics}");
            int startRow = 2;
            var responses = DataContext.Current.AdvancedAnalytics.GetOpenEndedAnswers(surveyId, variableId, new DataTableParamsDTO() { Echo = 1 }, topicName, filterAnalytics, Session.TimeZone, Session.ClientId).TData.ToArray();
            for (int i = 0; i < responses.Length; i++)
            {
                var row = startRow + i;
                var response = responses[i];

                ws.Cells[$"A{ row }"].PutValue(surveyName);
                ws.Cells[$"B{row}"].PutValue(surveyId);
                ws.Cells[$"C{row}"].PutValue(questionName);
                ws.Cells[$"D{row}"].PutValue(response.RespondentId);
                ws.Cells[$"E{row}"].PutValue(response.ResponseText);
                ws.Cells[$"F{row}"].PutValue(GetSentimentText(response.SentimentAnalytics));
                // TopicTableAnalytics is a JSON array of single-entry objects mapping a word to a
                // sentiment. Empty objects are skipped, and only the first entry of each object is
                // used.
                var topicAnalyticsRawAsDictionary = JsonConvert.DeserializeObject<Dictionary<string, string>[]>(response.TopicTableAnalytics);
                var respondentTopicsAndSentiments = topicAnalyticsRawAsDictionary.Where(x => x.Count > 0).Select(dict => new TopicAnalytics
                {
                    Word = dict.First().Key,
                    Sentiment = dict.First().Value
                });
                var positiveTopics = "";
                var negativeTopics = "";
                var neutralTopics = "";
                foreach (var tps in respondentTopicsAndSentiments)
                {
                    // Only "Positive" and "Negative" match exactly; any other value is listed as
                    // neutral. For example, [{"price":"Negative"},{"staff":"Positive"},{}] puts
                    // "staff" in G and "price" in I, and leaves H empty.
                    switch (tps.Sentiment)
                    {
                        case "Positive":
                            positiveTopics += (positiveTopics.Equals("") ? "" : ",") + tps.Word;
                            break;
                        case "Negative":
                            negativeTopics += (negativeTopics.Equals("") ? "" : ",") + tps.Word;
                            break;
                        default:
                            neutralTopics += (neutralTopics.Equals("") ? "" : ",") + tps.Word;
                            break;
                    }
                }
                ws.Cells[$"G{row}"].PutValue(positiveTopics);
                ws.Cells[$"H{row}"].PutValue(neutralTopics);
                ws.Cells[$"I{row}"].PutValue(negativeTopics);
            }
            ws.AutoFitColumns();
        }
        /// <summary>
        /// Maps the stored sentiment value to its localized label. Any value other than "Positive"
        /// or "Negative", including null, becomes Neutral.
        /// </summary>
        private string GetSentimentText(string sentimentAnalytics)
        {
            switch (sentimentAnalytics)
            {
                case "Positive":
                    return Labels.Positive;
                case "Negative":
                    return Labels.Negative;
                default:
                    return Labels.Neutral;
            }
        }

        private void AddTopicsWorksheet(Workbook workbook, int surveyId, string surveyName, int variableId, string questionName, FilterAnalytics filterAnalytics)
        {
            var ws = workbook.Worksheets.Add(Labels.TextAnalysisExcelExport_TopicSheetName);
            ws.Cells[$"A1"].PutValue(Labels.TextAnalysisExcelExport_SurveyName);
            ws.Cells[$"B1"].PutValue(Labels.TextAnalysisExcelExport_SurveyID);
            ws.Cells[$"C1"].PutValue(Labels.TextAnalysisExcelExport_QuestionName);
            ws.Cells[$"D1"].PutValue(Labels.TextAnalysisExcelExport_Topic);
            ws.Cells[$"E1"].PutValue(Labels.TextAnalysisExcelExport_Frequency);
            ws.Cells[$"F1"].PutValue(Labels.TextAnalysisExcelExport_FrequencyCategory);
            ws.Cells[$"G1"].PutValue(Labels.TextAnalysisExcelExport_NumberOfPositive);
            ws.Cells[$"H1"].PutValue(Labels.TextAnalysisExcelExport_NumberOfNeutral);
            ws.Cells[$"I1"].PutValue(Labels.TextAnalysisExcelExport_NumberOfNegative);
            // Keeps the saved subset for later requests and limits the exported topics to it, so
            // the sheet matches the dashboard's topic table.
            var enlargedTopicData = TempData["EnlargedTopicData"] as List<string>;
            if (enlargedTopicData != null)
            {
                TempData["EnlargedTopicData"] = enlargedTopicData;
            }
            var topicResponses = DataContext.Current.AdvancedAnalytics.GetDashboardTopicTableData(surveyId, variableId, enlargedTopicData).OrderByDescending(t => t.Positive + t.Negative + t.Neutral).ToArray();
            var startRow = 2;
            for (int i = 0; i < topicResponses.Length; i++)
            {
                var row = startRow + i;
                var topic = topicResponses[i];
                // Frequency is the sum of the three sentiment counts. For example, 8 positive, 3
                // neutral and 2 negative gives 13, which falls in the Frequent band.
                var frequency = topic.Positive + topic.Negative + topic.Neutral;
                ws.Cells[$"A{row}"].PutValue(surveyName);
                ws.Cells[$"B{row}"].PutValue(surveyId);
                ws.Cells[$"C{row}"].PutValue(questionName);
                ws.Cells[$"D{row}"].PutValue(topic.TopicName);
                ws.Cells[$"E{row}"].PutValue(frequency);
                ws.Cells[$"F{row}"].PutValue(GetTopicFrequencyCategory(frequency));
                ws.Cells[$"G{row}"].PutValue(topic.Positive);
                ws.Cells[$"H{row}"].PutValue(topic.Neutral);
                ws.Cells[$"I{row}"].PutValue(topic.Negative);
            }
            ws.AutoFitColumns();
        }
        /// <summary>
        /// Bands a mention count with strict thresholds. For example, 21 is Popular, 20 and 11 are
        /// Frequent, 10 and 6 are Common, and 5, 0 or a negative count are Rare.
        /// </summary>
        private string GetTopicFrequencyCategory(int count)
        {
            var topicFrequencyCategory = Labels.Rare;
            if (count > 20)
            {
                topicFrequencyCategory = Labels.Popular;
            }
            else if (count > 10)
            {
                topicFrequencyCategory = Labels.Frequent;
            }
            else if (count > 5)
            {
                topicFrequencyCategory = Labels.Common;
            }
            return topicFrequencyCategory;
        }


        #endregion
    }
}
