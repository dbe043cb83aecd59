/*
 * Serves a survey's text highlighter pages. Its MVC actions render the results view, list
 * questions, build dashboard widget data, refresh a question's dashboard with new responses and
 * export results to an Excel workbook. Data comes from DataContext.Current.TextHighlighter. The
 * controller turns category colours and response frequencies into HTML spans that shade each
 * choice in a question's description, either by replacing Choice_{value}</span> placeholders in
 * the question's HighlightFormat setting or by joining the plain choice texts with spaces. A
 * refresh reads pending counts, checks and deducts licenses only when licensing is enforced,
 * copies new response references and marks the dashboard present. A widget request with no
 * matching responses marks it absent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Evsano.API.Enums.Security;
using Evsano.API.DTO;
using Evsano.API.DTO.TextHighlighter;
using A4Survey.Filters;
using A4Survey.Results;
using Evsano.Data;
using A4Survey.Areas.Survey.Models;
using Torrira.Diagnostic;
using System.Data;
using A4Survey.Areas.Survey.Helpers;
using Evsano.Data.DataGrid;
using System.Resources;
using Evsano.API.Enums;
using A4Survey.Areas.Survey.Analyze.Models;
using Aspose.Cells;
using System.Web.Mvc.Html;

namespace A4Survey.Controllers.Survey.TextHighlighter
{
    /// <summary>
    /// Every action passes through these filters, and the authorization filter is keyed to the
    /// view-dashboard permission, so a user without that permission reaches none of the actions
    /// below.
    /// </summary>
    [EvsanoSurveyFilter, SurveyVersionFilter]
    [AdvancedAnalyticsAuthorizationFilter(Evsano.API.Enums.Security.AdvancedAnalytics.ViewTextHighlighterDashboard)]
    public class TextHighlighterController : Controller
    {
        /// <summary>
        /// Controls license enforcement for the whole controller. While it is true, both license
        /// checks report a license as available without querying, and
        /// PerformLicensesDeductionAndAssociatedActivities never decrements a license count.
        /// </summary>
        private bool allowUseWithoutLicense = true;
        /// <summary>
        /// The bare entry point sends the browser on to TextHighlighterResults with the same
        /// surveyId.
        /// </summary>
        public ActionResult Index(int surveyId)
        {
            return RedirectToAction("TextHighlighterResults", new { surveyId });
        }

        /// <summary>
        /// The UpdateLastSurveyFilter attribute runs only for this action, not for the other
        /// actions of the controller.
        /// </summary>
        [UpdateLastSurveyFilter]
        public ActionResult TextHighlighterResults(int surveyId)
        {
            // The model carries the permission flags and the stored configuration, which the view
            // uses to decide what the user may see and do.
            TextHighlighterModel model = GetTextHighlighterModel(surveyId);
            // SurveyIsActivated is true for any evaluated status other than Stopped, so viewing a
            // stopped survey writes no access log entry.
            if (model.SurveyIsActivated)
            {
                Logger.CreateAccessLog(new SurveyDataAccessLog(SurveyDataLog.ViewSurveyResult, Session, surveyId));
            }
            return View(model);
        }

        /// <summary>
        /// Returns empty content when replication is healthy, so the client shows no warning.
        /// Otherwise it returns the warning partial. For any state other than ClientInactive, it
        /// first asks for replication to be reactivated on this survey.
        /// </summary>
        public ActionResult VerifySurveyStatus(int surveyId)
        {
            var replicationStatus = DataContext.Current.Analyze.GetClientReplicationStatus(surveyId);
            // SurveyActive and SurveyInactive are both treated as normal states, so only the
            // remaining replication states fall through to the warning.
            if (replicationStatus == ReplicationStatus.SurveyActive || replicationStatus == ReplicationStatus.SurveyInactive)
            {
                return Content(String.Empty);
            }
            // A client-level inactive state is not reactivated here. The warning is still shown
            // with that status.
            if(replicationStatus != ReplicationStatus.ClientInactive)
                DataContext.System.ReActivateReplicationOnSurvey(Session.ClientId, surveyId);
          

            return PartialView("~/Areas/Survey/Views/Shared/Controls/_SurveyStatusWarning.cshtml", new StatusWarningModel { SurveyId = surveyId, ReplicationStatus = replicationStatus });
        }

        /// <summary>
        /// Loads the questions for the grid, decorates each with its dashboard status, then hands
        /// paging and sorting to DataTableHelper with Id as the default sort column.
        /// </summary>
        public JsonNetGridActionResult GetQuestionsForTextHighlighter(int surveyId, DataTableParamsDTO tableParams, string language)
        {
            var textHighlighterDashboardQuestions = DataContext.Current.TextHighlighter.GetQuestionForTextHighlighter(surveyId, language, false);

            // Makes one status query per question, so the number of calls grows with the number of
            // questions returned.
            foreach (var textHighlighterQuestion in textHighlighterDashboardQuestions)
            {
                var textHighlighterDashboardStatus = DataContext.Current.TextHighlighter.GetTextHighlighterDashboardStatus(surveyId, textHighlighterQuestion.SourceKey);
                textHighlighterQuestion.HasDashboard = textHighlighterDashboardStatus.Status;
                // ModifiedOn is treated as UTC and shown in the session's time zone as
                // month/day/year with a twelve-hour clock and an AM/PM marker.
                textHighlighterQuestion.DashboardLastUpdateDateTime = TimeZoneInfo.ConvertTimeFromUtc(textHighlighterDashboardStatus.ModifiedOn, Session.TimeZone).ToString("MM/dd/yyyy hh:mm:ss tt");
            }

            DataTableResultDTO result = DataTableHelper.GetDataTableResult(tableParams, textHighlighterDashboardQuestions, false, defaultSortColumn: "Id");
            return new JsonNetGridActionResult(result);
        }

        /// <summary>
        /// Builds the model for the results view. It makes one survey read, three permission checks
        /// for the session user and one configuration read.
        /// </summary>
        private TextHighlighterModel GetTextHighlighterModel(int surveyId)
        {
            var survey = DataContext.Current.Survey.GetSurvey(surveyId);
            return new TextHighlighterModel()
            {
                SurveyId = surveyId,
                SurveyIsActivated = survey.EvaluatedStatusEnum != Evsano.API.Enums.SurveyStatus.Stopped,
                CanViewDashboards = DataContext.Current.Security.HasPermission(Evsano.API.Enums.Security.AdvancedAnalytics.ViewTextHighlighterDashboard, Session.User.Id),
                CanCreateDashboards = DataContext.Current.Security.HasPermission(Evsano.API.Enums.Security.AdvancedAnalytics.CreateTextHighlighterDashboard, Session.User.Id),
                CanModifyStatus = DataContext.Current.Security.HasPermission(Evsano.API.Enums.Security.AdvancedAnalytics.ModifyTextHighlighterDashboard, Session.User.Id),
                TextHighlighterConfiguration =DataContext.Current.TextHighlighter.GetTextHighlighterConfiguration(surveyId, Session.User.Id)
            };
        }

        /// <summary>
        /// Answers whether a refresh is worthwhile and allowed. hasNewResponses is true when either
        /// NewUpdatesCount or NewResponsesCount is above zero. Example: 0 updates and 3 responses
        /// gives true.
        /// </summary>
        public JsonNetActionResult CheckForLicensesAndResponses(int surveyId, int questionId)
        {
            TextHighlightResponseCount textHighlighterResponses = DataContext.Current.TextHighlighter.GetCountForTextHighlighterNewResponses(surveyId, questionId);

            // Only NewResponsesCount is passed to the license check, so pending updates never
            // consume licenses.
            bool isLicenseAvailable = allowUseWithoutLicense ? true : DataContext.Current.TextHighlighter.HasRemainingLicenseCountForTextHighlight(textHighlighterResponses.NewResponsesCount);
            return new JsonNetActionResult(new { hasNewResponses = (textHighlighterResponses.NewUpdatesCount > 0 || textHighlighterResponses.NewResponsesCount > 0), hasRemainingLicenseCount = isLicenseAvailable });
        }
        /// <summary>
        /// Unlike CheckForLicensesAndResponses, this looks only at NewResponsesCount. With 4 new
        /// updates and 0 new responses it returns HasNewResponses false.
        /// </summary>
        public JsonNetActionResult CheckForNewUpdatesOrResponses(int surveyId, int questionId)
        {
            TextHighlightResponseCount textHighlighterResponses = DataContext.Current.TextHighlighter.GetCountForTextHighlighterNewResponses(surveyId, questionId);

            return new JsonNetActionResult(new { HasNewResponses = (textHighlighterResponses.NewResponsesCount > 0) });
        }

        /// <summary>
        /// Runs a refresh on request. The license check happens only when there are new responses,
        /// so a refresh with zero new responses always proceeds to the deduction step.
        /// </summary>
        public JsonNetActionResult RunOnDemandUpdate(int surveyId, int questionId)
        {
            TextHighlightResponseCount textHighlighterResponses = DataContext.Current.TextHighlighter.GetCountForTextHighlighterNewResponses(surveyId, questionId);
            if (textHighlighterResponses.NewResponsesCount > 0)
            {
                bool isLicenseAvailable = allowUseWithoutLicense ? true : DataContext.Current.TextHighlighter.HasRemainingLicenseCountForTextHighlight(textHighlighterResponses.NewResponsesCount);
                if (!isLicenseAvailable)
                {
                    // Returns updateSuccessFul false without copying references or changing
                    // dashboard status, so nothing is changed when licenses are short.
                    return new JsonNetActionResult(new { updateSuccessFul = isLicenseAvailable });
                }
            }

            return PerformLicensesDeductionAndAssociatedActivities(surveyId, questionId);
        }

        /// <summary>
        /// Performs the refresh itself. RunOnDemandUpdate calls it after its own check, and it is
        /// also a public action. It reads the pending counts, copies the new response references,
        /// deducts licenses when enforcement is on, then marks the dashboard as present and returns
        /// its new modification time.
        /// </summary>
        public JsonNetActionResult PerformLicensesDeductionAndAssociatedActivities(int surveyId, int questionId)
        {
            // The count is read before the copy, and the deduction below uses this earlier figure.
            TextHighlightResponseCount toalUpdates = DataContext.Current.TextHighlighter.GetCountForTextHighlighterNewResponses(surveyId, questionId); ;
            DataContext.Current.TextHighlighter.CopyNewResponsesReferencesIntoReferenceTable(surveyId, questionId);
            // With licensing enforced, the number of licenses deducted equals NewResponsesCount,
            // and nothing is deducted when that count is zero.
            if (!allowUseWithoutLicense)
            {
                if (toalUpdates.NewResponsesCount > 0)
                {
                    DataContext.Current.TextHighlighter.DecrementLicensesForTextHighlight(toalUpdates.NewResponsesCount);
                }
            }
            // Setting the status to true records that the question has a dashboard. The returned
            // ModifiedOn becomes the "last updated" time shown to the user, in the same format as
            // the question grid.
            TextHighlighterDashboardStatus textHighlighterDashboardStatus = DataContext.Current.TextHighlighter.SetTextHighlighterDashboardStatus(surveyId, questionId, true);
            return new JsonNetActionResult(new { updateSuccessFul = true, lastUpdateDateTime = TimeZoneInfo.ConvertTimeFromUtc(textHighlighterDashboardStatus.ModifiedOn, Session.TimeZone).ToString("MM/dd/yyyy hh:mm:ss tt")});
        }

       
        /// <summary>
        /// Builds all dashboard widgets for one question. updateConfig first stores this question
        /// in the user's configuration. The count of responses matching wordSearch decides the
        /// path: zero marks the dashboard absent and returns only the count; otherwise categories,
        /// the shaded question description, response frequencies, the performance list and word
        /// statistics are gathered.
        /// </summary>
        public JsonNetGridActionResult GetDataForTextHighlighterDashboardWidgets(int surveyId, int questionId, string language, string wordSearch, bool updateConfig = false)
        {
            TextHighlighterDashboardDTO textHighlighterDashboard = new TextHighlighterDashboardDTO();
            List<TextHighlightResponseItem> textHighlightResponses = new List<TextHighlightResponseItem>();
            string questionDescriptionText = string.Empty;

            if (updateConfig)
                DataContext.Current.TextHighlighter.UpdateTextHighlighterConfiguration(surveyId, Session.User.Id, questionId, true);
          
            
            // wordSearch filters this count and the performance list, but not the description
            // shading or the word statistics, which use only the survey, question or language.
            int responsesCount = DataContext.Current.TextHighlighter.CheckResponsesCountForTextHighlighter(surveyId, questionId, wordSearch);

            if (responsesCount > 0)
            {

                // When there are responses, only the first category drives the shading of the
                // description: its variable name selects the responses and its colour is used for
                // every highlighted choice.
                textHighlighterDashboard.TextHighlightDataItemsList = DataContext.Current.TextHighlighter.GetTextHighlightsCategory(questionId);
                var highlightQuestionDescription = DataContext.Current.Question.GetQuestion(questionId).GetSetting<string>("HighlightFormat");
                // Choice texts come from the choice list of the first category (see
                // GetQuestionDescData) in the requested language.
                IEnumerable<TextHighlightQuestionDescriptionItem> textHighlightQuestionDescriptionData = GetQuestionDescData(textHighlighterDashboard.TextHighlightDataItemsList, language);
                textHighlighterDashboard.TextHighlightQuestionDescriptionList = textHighlightQuestionDescriptionData.ToArray();

                List<TextHighlightResponseItem> textResponses = DataContext.Current.TextHighlighter.GetTextHighlightResponses(surveyId, textHighlighterDashboard.TextHighlightDataItemsList.First().VariableName);
                if (textResponses.Any())
                {
                    // The total from CalculateResponseCount is passed to GetIndexWithColorOpacity,
                    // which returns one item per choice index with an opacity string and a repeat
                    // count used below.
                    var totalResponseCount = Convert.ToInt32(TextHighlighterHelper.CalculateResponseCount(textResponses));
                    textHighlightResponses = TextHighlighterHelper.GetIndexWithColorOpacity(textResponses, totalResponseCount);

                    if (textHighlightQuestionDescriptionData.Any())
                    {
                        
                        // Edits in the non-template path go to the list returned by
                        // GetDeepCopyOfTextHighlightQuestionDescriptionItems rather than to
                        // textHighlightQuestionDescriptionData, whose items were already stored in
                        // TextHighlightQuestionDescriptionList.
                        List<TextHighlightQuestionDescriptionItem> deepCopyOfTextHighlighterQuestion = TextHighlighterHelper.GetDeepCopyOfTextHighlightQuestionDescriptionItems(textHighlightQuestionDescriptionData);
                        // A non-empty HighlightFormat template takes the placeholder path. A null
                        // or empty one takes the join path.
                        if (highlightQuestionDescription != null && highlightQuestionDescription != string.Empty)
                        {
                            highlightQuestionDescription = ReplaceTextForQuestionDescription(highlightQuestionDescription);
                            // A first category always exists here, since First() was already
                            // called on the list, so the white fallback is not reached on this
                            // path.
                            string categoryColor = textHighlighterDashboard.TextHighlightDataItemsList.Count == 0 ? "#FFFFFF" : textHighlighterDashboard.TextHighlightDataItemsList[0].Color;
                            // Each choice swaps its placeholder in the template. Example: value 2
                            // with text "Price" and no responses turns "Choice_2</span>" into
                            // "Price</span>". With responses, the text is wrapped in a span whose
                            // title is the repeat count and whose background is the rgba colour.
                            foreach (var item in textHighlightQuestionDescriptionData)
                            {
                                string question = string.Empty;
                                bool anyTexts = textHighlightResponses.Any(a => a.TextIndex.Equals(item.Value));
                                question = $"Choice_{item.Value}</span>";
                                if (anyTexts)
                                {
                                    string textColor = textHighlightResponses.First(a => a.TextIndex.Equals(item.Value)).TextColorOpacity;
                                    string colorCode = TextHighlighterHelper.GenerateRgba(categoryColor, Convert.ToDecimal(textColor));
                                    // The repeat count becomes the span's title, so hovering a
                                    // highlighted choice shows how many times it was highlighted.
                                    var repetitions = textHighlightResponses.Where(x => x.TextIndex == item.Value).FirstOrDefault().TextRepeatCount;
                                    string textOffsets = "<span Title='" + repetitions.ToString() + "' style='background-color:" + colorCode + "'>" + item.Text + "</span></span>";
                                    highlightQuestionDescription = highlightQuestionDescription.Replace(question, textOffsets + "</span>");
                                }
                                else
                                {
                                    highlightQuestionDescription = highlightQuestionDescription.Replace(question, item.Text + "</span>");

                                }

                                // Assigned on every pass, so after the loop this holds the
                                // template with every placeholder handled. It stays empty when
                                // there are no description items.
                                questionDescriptionText = highlightQuestionDescription;
                            }
                        }
                        else
                        {
                            // Join path: each response index shades the matching copied choice.
                            // The description is rebuilt by joining all copied texts with single
                            // spaces, so the final pass leaves the full text.
                            foreach (var textResponse in textHighlightResponses)
                            {
                                string categoryColor = textHighlighterDashboard.TextHighlightDataItemsList.Count == 0 ? "#FFFFFF" : textHighlighterDashboard.TextHighlightDataItemsList[0].Color;
                                string colorCode = TextHighlighterHelper.GenerateRgba(categoryColor, Convert.ToDecimal(textResponse.TextColorOpacity));
                                // A response index greater than the number of choice items yields
                                // empty text, and that response then shades nothing. Example:
                                // index 7 with 5 choices is skipped.
                                string descriptionText = Convert.ToInt32(textResponse.TextIndex) > textHighlightQuestionDescriptionData.Count() ? "" : textHighlightQuestionDescriptionData.First(x => x.Value.Equals(textResponse.TextIndex)).Text;
                                if (!string.IsNullOrEmpty(descriptionText))
                                {
                                    deepCopyOfTextHighlighterQuestion.Where(w => w.Value == textResponse.TextIndex).ToList().ForEach(s => s.Text = "<span Title='" + textResponse.TextRepeatCount.ToString() + "' style='background-color:" + colorCode + "'>" + descriptionText + "</span>");
                                }
                                questionDescriptionText = string.Join(" ", deepCopyOfTextHighlighterQuestion.Select(x => x.Text)).ToString();
                            }
                        }
                        
                    }
                }
               

                textHighlighterDashboard.QuestionDescWithColor = questionDescriptionText;
                textHighlighterDashboard.TextHighlightResponses = textHighlightResponses;
                // The performance list honours wordSearch, whereas the word statistics are fetched
                // by language.
                textHighlighterDashboard.TextHighlightPerformanceList = DataContext.Current.TextHighlighter.GetTextHighlightsPerformance(surveyId, questionId, wordSearch);
                var textHightlightsWordPerformance = DataContext.Current.TextHighlighter.GetTextHighlightsWordPerformance(surveyId, questionId, language);
                textHighlighterDashboard.TextHighlightWords = TextHighlighterHelper.GetTextHighlightsWordPerformance(textHightlightsWordPerformance);


                return new JsonNetGridActionResult(new { resultsfilteredcount = responsesCount, TextHighlighterDashboardData = textHighlighterDashboard });
            }
            else
            {
                // No responses match, so the question is recorded as having no dashboard and only
                // the zero count goes back.
                DataContext.Current.TextHighlighter.SetTextHighlighterDashboardStatus(surveyId, questionId, false);
                return new JsonNetGridActionResult(new { resultsfilteredcount = responsesCount });
            }
        }

        /// <summary>
        /// Reads choice texts for the choice list of the first category. A null or empty category
        /// list gives id 0.
        /// </summary>
        private IEnumerable<TextHighlightQuestionDescriptionItem> GetQuestionDescData(List<TextHighlightDataItem> textHighlightDataItems,string language)
        {
            int firstSurveyId = textHighlightDataItems?.FirstOrDefault()?.ChoiceListId ?? 0;
            return DataContext.Current.TextHighlighter.GetTextHighlightsQuestionDescription(firstSurveyId, language);
        }

        /// <summary>
        /// Sorts word statistics posted by the client. The LessPopular label sorts ascending by
        /// TotalHighlightsCounts, and any other value sorts descending. A null or empty list
        /// returns an empty list.
        /// </summary>
        public JsonNetActionResult GetWordPerformanceDataOrderBy(string orderBy, List<TextHighlightWords> textHighlightWords)
        {
            List<TextHighlightWords> textHighlightWordsList = new List<TextHighlightWords>();
            if (textHighlightWords != null && textHighlightWords.Count() > 0)
            {
                // The comparison is against a localized resource label, so the client must send
                // the same text as that label for the current culture.
                textHighlightWordsList = orderBy == Resources.Labels.LessPopular ? textHighlightWords.OrderBy(x => x.TotalHighlightsCounts).ToList() : textHighlightWords.OrderByDescending(x => x.TotalHighlightsCounts).ToList();
            }
            return new JsonNetActionResult(new { textHighlightWordsDataSort = textHighlightWordsList }, true, "G", false);
        }
        /// <summary>
        /// Rebuilds the shaded description for one category chosen by the client. Here the colour
        /// and the choice items arrive in the request instead of being loaded. With responses, it
        /// uses the template path when HighlightFormat is set, or else the join path. Without
        /// responses, it fills placeholders with plain text or simply joins the texts.
        /// </summary>
        public JsonNetGridActionResult GetTextHighlightsResponseBasedonCategory(int surveyId, int questionId, string variableName, string categoryColor, TextHighlightQuestionDescriptionItem[] questionDescData)
        {
            TextHighlighterDashboardDTO textHighlighterDashboard = new TextHighlighterDashboardDTO();
            string questionDescriptionText = string.Empty;
            var highlightQuestionDescription = DataContext.Current.Question.GetQuestion(questionId).GetSetting<string>("HighlightFormat");
            // Cleaned once up front, because every branch below that uses the template needs the
            // cleaned form.
            if (highlightQuestionDescription != null && highlightQuestionDescription != string.Empty)
            {
                highlightQuestionDescription = ReplaceTextForQuestionDescription(highlightQuestionDescription);
            }
            List<TextHighlightResponseItem> textResponses = DataContext.Current.TextHighlighter.GetTextHighlightResponses(surveyId, variableName);
            if (textResponses.Count > 0)
            {
                var totalResponseCount = Convert.ToInt32(TextHighlighterHelper.CalculateResponseCount(textResponses));
                textHighlighterDashboard.TextHighlightResponses = TextHighlighterHelper.GetIndexWithColorOpacity(textResponses, totalResponseCount);

                if (highlightQuestionDescription != null && highlightQuestionDescription != string.Empty)
                {

                    // Same placeholder replacement as the widget action, but it loops over the
                    // posted questionDescData and uses the posted categoryColor.
                    foreach (var item in questionDescData)
                    {
                        string question = string.Empty;
                        var responseText = textHighlighterDashboard.TextHighlightResponses.Any(a => a.TextIndex.Equals(item.Value));
                        question = $"Choice_{item.Value}</span>";
                        if (responseText)
                        {
                            string textColor = textHighlighterDashboard.TextHighlightResponses.First(a => a.TextIndex.Equals(item.Value)).TextColorOpacity;
                            string colorCode = TextHighlighterHelper.GenerateRgba(categoryColor, Convert.ToDecimal(textColor));
                            var repetitions = textHighlighterDashboard.TextHighlightResponses.Where(x => x.TextIndex == item.Value).FirstOrDefault().TextRepeatCount;
                            string textOffsets = "<span Title='" + repetitions.ToString() + "' style='background-color:" + colorCode + "'>" + item.Text + "</span></span>";
                            highlightQuestionDescription = highlightQuestionDescription.Replace(question, textOffsets + "</span>");
                        }
                        else
                        {
                            highlightQuestionDescription = highlightQuestionDescription.Replace(question, item.Text + "</span>");

                        }

                        questionDescriptionText = highlightQuestionDescription;
                    }
                }
                else if (questionDescData != null && questionDescData.Any())
                {
                    // Unlike the widget action, this edits the posted questionDescData items in
                    // place. After a choice is wrapped in a span, later joins include that markup.
                    foreach (var textResponse in textHighlighterDashboard.TextHighlightResponses)
                    {
                        string colorCode = TextHighlighterHelper.GenerateRgba(categoryColor, Convert.ToDecimal(textResponse.TextColorOpacity));
                        // Indexes above the number of posted items give empty text and are
                        // skipped, as in the widget action.
                        string descriptionText = Convert.ToInt32(textResponse.TextIndex) > questionDescData.Count() ? "" : questionDescData.First(x => x.Value.Equals(textResponse.TextIndex)).Text;
                        if (!string.IsNullOrEmpty(descriptionText))
                        {
                            questionDescData.Where(w => w.Value == textResponse.TextIndex).ToList().ForEach(s => s.Text = "<span Title='" + textResponse.TextRepeatCount.ToString() + "' style='background-color:" + colorCode + "'>" + descriptionText + "</span>");
                        }
                        questionDescriptionText = string.Join(" ", questionDescData.Select(x => x.Text)).ToString();
                    }
                }
                textHighlighterDashboard.QuestionDescWithColor = questionDescriptionText;
            }
            else if (!string.IsNullOrEmpty(highlightQuestionDescription))
            {
                // With no responses but a template, every placeholder becomes its plain choice
                // text followed by the closing span, and nothing is shaded.
                foreach (var item in questionDescData)
                {
                    var question = $"Choice_{item.Value}</span>";
                        highlightQuestionDescription = highlightQuestionDescription.Replace(question, item.Text + "</span>");

                    textHighlighterDashboard.QuestionDescWithColor = highlightQuestionDescription;
                }
            }
            else
            {
                // A null questionDescData yields an empty description. Otherwise the texts are
                // joined with single spaces.
                textHighlighterDashboard.QuestionDescWithColor = questionDescData == null ? "" : string.Join(" ", questionDescData.Select(x => x.Text)).ToString();
            }

            return new JsonNetGridActionResult(textHighlighterDashboard);
        }

        /// <summary>
        /// Renders the highlights view with one entry per category. Each entry's description is
        /// shaded in that category's own colour, and its response count comes from that category's
        /// responses. Every entry then gets the same TotalResponses: the number of distinct values
        /// gathered across all categories.
        /// </summary>
        public ViewResult TextHighlights(int surveyId, int questionId, string textForHighlights, string language)
        {
            TextHighlighterModel textHighlighterModel = new TextHighlighterModel();

            List<TextHighlightDataItem> textHighlightDataItems = DataContext.Current.TextHighlighter.GetTextHighlightsCategory(questionId);
            List<TextHighlightDataItem> tempList = new List<TextHighlightDataItem>();
            // Choice texts are loaded once from the first category's choice list and reused for
            // every category. With no categories the id is 0.
            var firstSurveyId = textHighlightDataItems.Any() ? textHighlightDataItems.First().ChoiceListId : 0;
            List<TextHighlightQuestionDescriptionItem> textHighlightQuestionDescriptionList = DataContext.Current.TextHighlighter.GetTextHighlightsQuestionDescription(firstSurveyId, language);

            List<int> responsesList = new List<int>();
            if (textHighlightDataItems != null && textHighlightDataItems.Any())
            {
                foreach (var item in textHighlightDataItems)
                {
                    // textForHighlights is the fallback description. It is kept when there are no
                    // choice items for this question.
                    string textForWords = textForHighlights;
                    List<TextHighlightResponseItem> textResponses = DataContext.Current.TextHighlighter.GetTextHighlightResponses(surveyId, item.VariableName);
                    // responsesList accumulates across categories, and each call receives the list
                    // built so far, so line totals are computed from all categories together.
                    responsesList = TextHighlighterHelper.GetTextHighlightsTotalResponses(responsesList, textResponses);
                    var totalResponseCount = Convert.ToInt32(TextHighlighterHelper.CalculateResponseCount(textResponses));
                    textResponses = TextHighlighterHelper.GetIndexWithColorOpacity(textResponses, totalResponseCount);
                   

                    if (textHighlightQuestionDescriptionList != null && textHighlightQuestionDescriptionList.Count > 0)
                    {
                        // The template is read again for each category, so every category starts
                        // from a fresh copy of HighlightFormat before its own replacements.
                        var highlightQuestionDescription = DataContext.Current.Question.GetQuestion(questionId).GetSetting<string>("HighlightFormat");
                        List<TextHighlightQuestionDescriptionItem> deepCopyOfTextHighlighterQuestion = TextHighlighterHelper.GetDeepCopyOfTextHighlightQuestionDescriptionItems(textHighlightQuestionDescriptionList);
                        if (highlightQuestionDescription != null && highlightQuestionDescription != string.Empty)
                        {
                            highlightQuestionDescription = ReplaceTextForQuestionDescription(highlightQuestionDescription);
                            string question = string.Empty;
                            foreach (var textHighlightQuestionDescInfo in textHighlightQuestionDescriptionList)
                            {
                                question = $"Choice_{textHighlightQuestionDescInfo.Value}</span>";
                                // With no responses for this category, every placeholder becomes
                                // plain text, which leaves a clean description in the category's
                                // entry.
                                if (textResponses.Any())
                                {
                                    if (textResponses.Any(a => a.TextIndex.Equals(textHighlightQuestionDescInfo.Value)))
                                    {
                                        string textColor = textResponses.First(a => a.TextIndex.Equals(textHighlightQuestionDescInfo.Value)).TextColorOpacity;
                                        string colorCode = TextHighlighterHelper.GenerateRgba(item.Color, Convert.ToDecimal(textColor));
                                        var repetitions = textResponses.Where(x => x.TextIndex == textHighlightQuestionDescInfo.Value).FirstOrDefault().TextRepeatCount;
                                        string textOffsets = "<span Title='" + repetitions.ToString() + "' style='background-color:" + colorCode + "'>" + textHighlightQuestionDescInfo.Text + "</span></span>";
                                        highlightQuestionDescription = highlightQuestionDescription.Replace(question, textOffsets + "</span>");
                                    }
                                    else
                                    {
                                        highlightQuestionDescription = highlightQuestionDescription.Replace(question, textHighlightQuestionDescInfo.Text + "</span>");

                                    }
                                }
                                else
                                {
                                    highlightQuestionDescription = highlightQuestionDescription.Replace(question, textHighlightQuestionDescInfo.Text + "</span>");
                                }
                            }
                            textForWords = highlightQuestionDescription;
                        }
                        else
                        {
                            // The deep copy is made anew for each category, so spans added for one
                            // category do not carry into the next.
                            if (textResponses.Any())
                            {
                                foreach (var textResponse in textResponses)
                                {
                                    string colorCode = TextHighlighterHelper.GenerateRgba(item.Color, Convert.ToDecimal(textResponse.TextColorOpacity));
                                    string descriptionText = Convert.ToInt32(textResponse.TextIndex) > textHighlightQuestionDescriptionList.Count() ? "" : textHighlightQuestionDescriptionList.First(x => x.Value.Equals(textResponse.TextIndex)).Text;
                                    if (!string.IsNullOrEmpty(descriptionText))
                                    {
                                        deepCopyOfTextHighlighterQuestion.Where(w => w.Value == textResponse.TextIndex).ToList().ForEach(s => s.Text = "<span Title='" + textResponse.TextRepeatCount.ToString() + "' style='background-color:" + colorCode + "'>" + descriptionText + "</span>");
                                    }
                                    textForWords = string.Join(" ", deepCopyOfTextHighlighterQuestion.Select(x => x.Text)).ToString();
                                }
                            }
                            else
                            {
                                textForWords = string.Join(" ", textHighlightQuestionDescriptionList.Select(x => x.Text)).ToString();
                            }
                        }
                    }

                    var textHighlighterDataItem = new TextHighlightDataItem();
                    textHighlighterDataItem.Category = item.Category;
                    textHighlighterDataItem.Color = item.Color;
                    textHighlighterDataItem.Description = textForWords;
                    textHighlighterDataItem.ResponsesCount = Convert.ToInt32(totalResponseCount);
                    tempList.Add(textHighlighterDataItem);
                }
                // Distinct counts a value once even when it was gathered under several categories.
                // Example: values 1, 2, 2, 3 give TotalResponses 3 on every entry.
                tempList.ForEach(z => z.TotalResponses = responsesList.Count() > 0 ? responsesList.Distinct().Count() : 0);
                textHighlighterModel.TextHighlightDataItemsList = tempList;
            }

            return View(textHighlighterModel);

        }

        /// <summary>
        /// Removes every occurrence of "token" and "v-questionEditableItem" from the stored
        /// template. For example, class='token v-questionEditableItem' becomes class=' '. Any other
        /// text containing "token" loses it too.
        /// </summary>
        private string ReplaceTextForQuestionDescription(string descriptionData)
        {
            descriptionData = descriptionData.Replace("token", "").Replace("v-questionEditableItem", "");
            return descriptionData;
        }
        /// <summary>
        /// Returns a page of comments for the grid. When there are pending updates, the comments
        /// table is updated first so the page read afterwards includes them.
        /// </summary>
        public JsonNetGridActionResult GetCommentsWidget(int surveyId, int questionId, DataTableParamsDTO tableParams, string wordSearch)
        {
            // Only NewUpdatesCount triggers the update; new responses alone do not.
            bool anyNewResponses = DataContext.Current.TextHighlighter.GetCountForTextHighlighterNewResponses(surveyId, questionId).NewUpdatesCount > 0;
            if (anyNewResponses)
            {
                DataContext.Current.TextHighlighter.UpdateCommentsTablewithCommentsFromNewUpdates(surveyId, questionId);

            }

            return new JsonNetGridActionResult(DataContext.Current.TextHighlighter.GetTextHighlightComments(surveyId, questionId, tableParams, wordSearch));
        }

        /// <summary>
        /// Builds an .xlsx workbook with an overall sheet followed by category sheets and streams
        /// it to the browser. The file is named from the localized results label plus the survey
        /// and question ids, for example Label_12_34.xlsx.
        /// </summary>
        public ActionResult ExportToExcel(int surveyId, int questionId, string language, string wordSearch)
        {
            List<TextHighlightDataItem> textHighlightDataItems = DataContext.Current.TextHighlighter.GetTextHighlightsCategory(questionId);
            string replacedQuestionDescription;
            TextHighlightQuestionDescriptionItem[] textHighlightQuestionDescriptionList = GetQuestionDescData(textHighlightDataItems, language).ToArray<TextHighlightQuestionDescriptionItem>();


            TextHighlighterExportHelper textHighlighterExportHelper = new TextHighlighterExportHelper();

            // Aspose.Cells reads the license file by this name before the workbook is created.
            License license = new License();
            license.SetLicense("Aspose.cells.lic");
            Workbook workbook = new Workbook();
            var style = workbook.CreateStyle();
            style.Font.Name = "Open Sans";
            style.Font.Size = 10;
            // Open Sans at size 10 becomes the default for every cell not given another style by
            // the export helper.
            workbook.DefaultStyle = style;
            // A new Aspose.Cells workbook starts with one empty worksheet. Removing it leaves only
            // the sheets the helper creates.
            workbook.Worksheets.RemoveAt(0);
            // The export time is the current UTC time shown in the session's time zone, in the
            // same twelve-hour format as the dashboard.
            string exportDate = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, Session.TimeZone).ToString("MM/dd/yyyy hh:mm:ss tt");
            TextHighlightReportDataWrapper result = DataContext.Current.TextHighlighter.GetTexthighlightReportData(surveyId, questionId, language, wordSearch);
            replacedQuestionDescription = ConcatenateQuestionDescriptions(textHighlightQuestionDescriptionList);
            // The joined description text is passed for both description parameters of the overall
            // sheet.
            textHighlighterExportHelper.CreateContentForOverallSheet(result, workbook, exportDate, replacedQuestionDescription, replacedQuestionDescription);
            textHighlighterExportHelper.CreateSheetsForCategories(result.DataItemsList,result.TextHighlightCategoryResponseInfoList, workbook);
            OoxmlSaveOptions options = new OoxmlSaveOptions(SaveFormat.Xlsx);
            
            return new WorkbookFileResult(workbook, options, "application/vnd.ms-excel", $"{Resources.Labels.TextHighlighterResults}_{surveyId}_{questionId}.xlsx");
        }

        /// <summary>
        /// Joins the choice texts with single spaces, with no leading or trailing space.
        /// ["A","B","C"] gives "A B C", one item gives its text unchanged, and an empty array gives
        /// an empty string.
        /// </summary>
        private string ConcatenateQuestionDescriptions(TextHighlightQuestionDescriptionItem[] textHighlightQuestionDescriptionList)
        {
            string result = string.Empty;
            int resultCount = 0;
            foreach (TextHighlightQuestionDescriptionItem item in textHighlightQuestionDescriptionList)
            {
                if (resultCount == 0)
                {
                    result = item.Text;
                }
                else
                {
                    result = result + " " + item.Text;
                }
                resultCount++;
            }
            return result;
        }

        /// <summary>
        /// Counts distinct response values across all categories of the question, using the same
        /// accumulation as the highlights view. With no categories the result is 0.
        /// </summary>
        public JsonNetActionResult GetTotalResponsesCount(int surveyId, int questionId)
        {
            List<TextHighlightDataItem> textHighlightDataItems = DataContext.Current.TextHighlighter.GetTextHighlightsCategory(questionId);
            List<int> responsesList = new List<int>();
            if (textHighlightDataItems != null && textHighlightDataItems.Any())
            {
                foreach (var item in textHighlightDataItems)
                {
                    List<TextHighlightResponseItem> textResponses = DataContext.Current.TextHighlighter.GetTextHighlightResponses(surveyId, item.VariableName);
                    responsesList = TextHighlighterHelper.GetTextHighlightsTotalResponses(responsesList, textResponses);
                    
                    
                }
            }
           // Distinct makes a value gathered under two categories count once, matching the
           // TotalResponses figure in the highlights view.
           var totalResponses = responsesList.Distinct().Count();
             
            return new JsonNetActionResult(new { TotalResponses = totalResponses });
        }

        /// <summary>
        /// Refreshes only the performance list when the word filter changes, so the other widgets
        /// are not rebuilt. The other DTO fields stay at their defaults.
        /// </summary>
        public JsonNetGridActionResult GetDataForWordPerformanceFilter(int surveyId, int questionId, string wordSearch)
        {
            TextHighlighterDashboardDTO textHighlighterDashboard = new TextHighlighterDashboardDTO();

            textHighlighterDashboard.TextHighlightPerformanceList = DataContext.Current.TextHighlighter.GetTextHighlightsPerformance(surveyId, questionId, wordSearch);

            return new JsonNetGridActionResult(textHighlighterDashboard);
        }
    }

}
