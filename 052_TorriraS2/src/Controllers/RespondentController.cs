/*
 * Serves JSON to a client-side survey runner, moving a respondent through the questionnaire. The
 * actions read and change shared per-request state through RespondentContext.Current and
 * SurveyHttpContext.Current: the session, its respondent, the project and the page history.
 * Preflight sends the starting state; Next validates and processes submitted answers and moves
 * forward; Back, Shortcut and NavigateTo move elsewhere; UpdateAnswers and SetMentions store
 * answers without moving; Quit ends the session. Pages come through GetPageDefinitionForRender,
 * which auto-answers and removes HasNoRender questions and steps forward past empty pages.
 * Reaching a last page whose questions are all skipped runs EndSurvey.
 */
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SurveyEngine;
using Evsano.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Torrira.Diagnostic;
using Torrira.S2.Converters;
using Torrira.S2.Filters;
using Torrira.S2.Models;
using Torrira.SentimentAnalysis;
using Torrira.SurveyEngine.BLL;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement;
using Torrira.SurveyEngine.BLL.SessionManagement;
using Torrira.SurveyEngine.Web;
using Torrira.SurveyEngine.Web.Handlers;
using Torrira.SurveyEngine.Web.Helpers;
using Torrira.SurveyEngine.Web.QuestionHelpers;
using Torrira.SurveyEngine.Web.QuestionTypeValidator;

namespace Torrira.S2.Controllers
{
    /// <summary>
    /// Declared on the class, so this filter runs for every action below.
    /// </summary>
    [RespondentFilter]
    public class RespondentController : Controller
    {
        /// <summary>
        /// Returns everything the client needs to start: respondent, device, stored answers,
        /// client-side tracked answers, all questionnaire strata and the page to show.
        /// </summary>
        [Compress]
        [ValidateHeaderAntiForgeryToken]
        public JsonNetActionResult Preflight()
        {
            try
            {
                Logger.Info($"Preflight requested for {Session?.SessionID}. RespondentId -> {RespondentContext.Current.Session.RespondentId}");

                S2Request request = new S2Request();
                RespondentContext.Current.Session.RespondentDateTimeOffset = request.BrowserTimeZoneOffset;
                // Current re-renders the page the respondent is already on rather than moving.
                // Along the way it answers no-render questions and may step forward past empty
                // pages.
                PageDefinition pageDefinition = GetPageDefinitionForRender(RespondentNavigationAction.Current);

                // The session is persisted here only when there are client-side tracked answers.
                if (RespondentContext.Current.ClientSideTrackedAnswers.Count() > 0)
                {
                    RespondentContext.Current.Project.Respondents.UpdateRespondent(RespondentContext.Current.Session);
                }

                Logger.Info($"Preflight call executed for {Session?.SessionID}. RespondentId -> {RespondentContext.Current.Session.RespondentId}");

                RespondentContext.Current.Project.Respondents.UpdateDisplayedQuestions(pageDefinition);

                PageModel currentPage = PageDefinitionConverter.Convert(pageDefinition);
                // Flattens the variable names of every question on the converted page. For
                // example, questions with variables [a, b] and [c] give [a, b, c].
                var variables = currentPage.Questions.SelectMany(x => x.Variables.Select(y => y.Name)).ToList();
                RespondentContext.Current.Project.Respondents.UpdateDisplayedVariables(pageDefinition, variables);

                RespondentModel respondent = GetRespondent();
                // GetRespondent does not fill InputAccess, so it is set separately here.
                respondent.InputAccess = GetRespondentAccess();

                // The survey title is taken in the respondent's language, and CustomHead comes
                // from the theme setting "CustomHtmlHead".
                var preflight = new PreflightModel
                {
                    Respondent = respondent,
                    Device = GetDevice(),
                    Answers = GetAnswers(),
                    TrackedAnswers = AnswersConverter.Convert(RespondentContext.Current.ClientSideTrackedAnswers),
                    Strata = GetQuestionnaireStrata(),
                    CurrentPage = currentPage,
                    PreventIndexing = RespondentContext.Current.Project.Settings.PreventSurveyIndexing,
                    SurveyTitle = RespondentContext.Current.Project.GetSurveyTitle(RespondentContext.Current.Session.Respondent.Language),
                    CustomHead = RespondentContext.Current.Project.ThemeManager.GetThemeSetting("CustomHtmlHead")
                };

                return new JsonNetActionResult(preflight);

            }
            catch (Exception ex)
            {
                // Logs the failure with the respondent id, then rethrows so the request still
                // fails.
                Logger.Error(RespondentContext.Current.Session.RespondentId, null, ex, "Preflight call failed");
                throw ex;
            }
        }

        /// <summary>
        /// Picks an access label, and the later checks override the earlier ones. OpenAccess with
        /// no token gives "AnonymousRespondentInput". Any other mode with no token gives
        /// "LoggedInRespondentInput". A non-blank CATI token gives "PhoneAgentInput" whatever the
        /// mode.
        /// </summary>
        private string GetRespondentAccess()
        {
            Evsano.API.Settings.SurveyAccessModes surveyAccessMode = RespondentContext.Current.Project.BaseSettings.SurveyAccessMode;
            string URLType = "LoggedInRespondentInput";
            if (surveyAccessMode == Evsano.API.Settings.SurveyAccessModes.OpenAccess)
            {
                URLType = "AnonymousRespondentInput";
            }
            if (!string.IsNullOrWhiteSpace(RespondentContext.Current.Session.SessionCATIRequestToken))
            {
                URLType = "PhoneAgentInput";
            }

            return URLType;
        }

        /// <summary>
        /// Builds the client's view of the session respondent. Id is left empty while RespondentId
        /// and Seed both carry respondent.Id. Simulated is true whenever the project mode is not
        /// Normal.
        /// </summary>
        private RespondentModel GetRespondent()
        {
            var request = System.Web.HttpContext.Current.Request;
            string ipAddress = RespondentContext.Current.Project.Respondents.GetRespondentIpAddress(request);

            ISurveyRespondent respondent = RespondentContext.Current.Session.Respondent;

            var model = new RespondentModel()
            {
                Id = "",
                RespondentId = respondent.Id,
                SurveyId = RespondentContext.Current.Project.BaseSettings.Id,
                SurveyVersion = RespondentContext.Current.Project.BaseSettings.Version,
                Simulated = RespondentContext.Current.ProjectMode != ProjectMode.Normal,
                Email = respondent.Email,
                Phone = respondent.Phone,
                TimeZone = respondent.TimeZone,
                Pin = respondent.Pin,
                Language = respondent.Language,
                DispositionCode = respondent.DispositionCode,
                AppointmentDate = respondent.Appointment,
                LastAnsweredQuestion = respondent.LastCompletedQuestionName,
                Seed = respondent.Id,
                IsNew = respondent.IsNew,
                IgnoreForcedQuit = true, // The respondent has not navigated and will never navigate so you can't fastforward it to a state where it would fire these rules
                IpAddress = ipAddress,
                AccessCount = respondent.AccessCount
            };

            // Panel fields are filled only when the respondent also implements IPanelist;
            // otherwise they keep their defaults.
            var panelist = respondent as IPanelist;
            if (panelist != null)
            {
                model.PanelistId = panelist.PanelistId;
                model.SampleId = panelist.SampleId;
                model.PanelistPoints = RespondentContext.Current.Project.Panel.GetPanelistPoints(panelist);
            }

            return model;
        }

        /// <summary>
        /// With no device on the session, the browser stays Unknown and OS and version stay empty.
        /// Browser is sent as the enum's integer value, and Model and Type are always empty.
        /// </summary>
        private DeviceModel GetDevice()
        {
            Device device = RespondentContext.Current.Session.Device;
            var browser = DeviceBrowserType.Unknown;
            var os = string.Empty;
            var osVersion = string.Empty;

            if (device != null)
            {
                browser = device.Browser;
                os = device.OS.ToString();
                osVersion = device.OSVersion;
            }

            return new DeviceModel
            {
                Model = string.Empty,
                Browser = (int)browser,
                Os = os,
                Version = osVersion,
                Type = string.Empty
            };
        }

        private IEnumerable<AnswerModel> GetAnswers()
        {
            // A null result from the data manager is replaced by an empty collection, so the
            // converter always receives a collection.
            return AnswersConverter.Convert(RespondentContext.Current.Project.Respondents.DataManager.GetAnswers(RespondentContext.Current.Session.RespondentId, false) ?? new AnswerCollection());
        }

        /// <summary>
        /// Records the time zone and, when allowed, the geolocation, then returns an empty string.
        /// </summary>
        public string Ready(decimal? lat, decimal? lon, string errorMessage = null)
        {

            S2Request request = new S2Request();
            if (!string.IsNullOrEmpty(request.TimeZoneId))
            {
                // The request's Olson zone id is mapped to a TimeZoneInfo, and its StandardName is
                // stored; the current time zone is passed along to the helper. If the helper
                // returns null, the null-conditional sets TimeZone to null.
                RespondentContext.Current.Session.Respondent.TimeZone = TimeZoneHelper.OlsonTimeZoneToTimeZoneInfo(request.TimeZoneId, RespondentContext.Current.Session.Respondent.TimeZone)?.StandardName;
            }

            var geoLocationInfo = $"Ready call executed for {Session?.SessionID}. RespondentId : {RespondentContext.Current.Session.RespondentId}. ";
            // Coordinates are stored only when collection is enabled, the respondent is new and
            // both values are present. The error text is added to the log only when that branch is
            // not taken, for example for a returning respondent who sends both coordinates and an
            // error.
            if (RespondentContext.Current.Project.Settings.CollectRespondentGeoLocation && RespondentContext.Current.Session.Respondent.IsNew && lon.HasValue && lat.HasValue)
            {
                RespondentContext.Current.Project.Respondents.UpdateRespondentGeoLoc(lon.Value, lat.Value);
            }
            else if (!string.IsNullOrEmpty(errorMessage))
            {
                geoLocationInfo += "GeoLocation detection failure by : " + errorMessage;
            }

            Logger.Info(geoLocationInfo);

            return string.Empty;
        }

        /// <summary>
        /// The main submit step: it stores and validates the page's answers, processes them, moves
        /// forward when they are valid, and returns the page to show next.
        /// </summary>
        [Compress]
        [ValidateHeaderAntiForgeryToken]
        public JsonNetActionResult Next(InterviewModel interview)
        {
            Logger.Trace("Respondent (ID:{0}) requested next question", RespondentContext.Current.Session.RespondentId);

            // Answers are sanitized before they reach the data provider, so script and style tags
            // are stripped from everything stored.
            AnswerCollection answers = AnswersConverter.Convert(interview.Answers);
            SanitizeAnswers(answers);
            var rdp = SurveyHttpContext.Current.RespondentDataProvider;
            rdp.SetAnswers(answers);
            // The language chosen on the client replaces the session respondent's language before
            // the page is rebuilt.
            RespondentContext.Current.Session.Respondent.Language = interview.Respondent.Language;

            // The current page is fetched after the answers are set, so that page logic sees the
            // submitted values.
            PageDefinition previousPage = GetPageDefinitionForRender(RespondentNavigationAction.Current);

            var timeZoneProvider = new S2TimeZoneProvider();
            var pageAnswers = new PageAnswersV2(previousPage, timeZoneProvider, answers, previousPage.Matrix);
            var pageValidator = new PageValidator();
            PageDefinition pageDefinition;


            // Without a current page there is nothing to validate, so navigation goes straight
            // forward.
            if (previousPage == null)
            {
                pageDefinition = NavigateForward();
            }
            else
            {
                IList<Answer> newAnswers;
                // Validate returns false when any question fails. newAnswers receives values that
                // validation generated.
                bool result = pageValidator.Validate(pageAnswers.GetQuestionProviders(), pageAnswers, out newAnswers);
                if (result)
                {
                    if (newAnswers.Count > 0) // If new value was generated
                    {
                        pageAnswers.AddAnswers(newAnswers);
                        // The page is fetched again because the generated answers may change which
                        // questions it holds.
                        previousPage = GetPageDefinitionForRender(RespondentNavigationAction.Current); // update our model of our page
                    }

                    // Byte-encoded file answers are turned into files before they are saved and
                    // processed.
                    FileTypeQuestionHelper.ConvertBytesAnswersToFiles(previousPage, pageAnswers);

                    if (result)
                    {
                        RespondentContext.Current.Project.Respondents.SaveRespondentFiles(pageAnswers.GetQuestionProviders(), pageAnswers);
                    }

                    // Process Respondent
                    RespondentContext.Current.Project.ProcessRespondent(previousPage, pageAnswers, pageAnswers.GetQuestionProviders(), true);

                    // Updates the respondent with new data
                    UpdateRespondent(previousPage);

                    // The submitted page is recorded as traversed and its displayed variables are
                    // stored before moving forward, so they describe the page that was answered.
                    RespondentContext.Current.Project.Respondents.UpdateTraversedQuestions(previousPage);

                    var pageDef = PageDefinitionConverter.Convert(previousPage);
                    var variables = pageDef.Questions.SelectMany(x => x.Variables.Select(y => y.Name)).ToList();
                    RespondentContext.Current.Project.Respondents.UpdateDisplayedVariables(previousPage, variables);

                    // Only a valid page moves forward, and forward navigation may end the survey.
                    pageDefinition = NavigateForward();
                }
                else
                {
                    // On validation failure the same page is returned, and pageValidator.Errors
                    // carries the messages.
                    pageDefinition = previousPage;
                }
            }

            // Runs on the result of every branch. When no HasNoRender questions remain, the loop
            // inside does nothing and the page comes back unchanged.
            pageDefinition = UpdateNotRenderedQuestionAnswers(pageDefinition);

            RespondentContext.Current.Project.Respondents.UpdateDisplayedQuestions(pageDefinition);

            PageModel currentPage = PageDefinitionConverter.Convert(pageDefinition);
            var variables1 = currentPage.Questions.SelectMany(x => x.Variables.Select(y => y.Name)).ToList();
            RespondentContext.Current.Project.Respondents.UpdateDisplayedVariables(pageDefinition, variables1);

            // Persists the page the respondent is now on, after any navigation has happened.
            UpdateRespondent(pageDefinition);

            // IsSuccessful is true even when validation failed; the failure is carried in Errors,
            // converted in the page's language. Answers holds the client-side tracked answers, not
            // the full stored set.
            return new JsonNetActionResult(new NavigationResultModel
            {
                IsSuccessful = true,
                CurrentPage = currentPage,
                Respondent = GetRespondent(),
                Strata = GetPageStrata(pageDefinition),
                Answers = AnswersConverter.Convert(RespondentContext.Current.ClientSideTrackedAnswers),
                Errors = ValidationErrorConverter.Convert(pageValidator.Errors, pageDefinition.Language)
            });
        }

        /// <summary>
        /// Stores a batch of answers together with the disposition code and language, without
        /// validation or navigation. It can optionally end the survey.
        /// </summary>
        [Compress]
        [ValidateHeaderAntiForgeryToken]
        public JsonNetActionResult UpdateAnswers(BulkAnswerModel bulkAnswer)
        {
            Logger.Trace("Respondent (ID:{0}) requested updating bulk answers", RespondentContext.Current.Session.RespondentId);

            var answers = AnswersConverter.Convert(bulkAnswer.Answers);
            SanitizeAnswers(answers);
            var rdp = SurveyHttpContext.Current.RespondentDataProvider;
            rdp.SetAnswers(answers);
            // Flattens question, then row, into a single list of answers. For example, two
            // questions with 3 and 1 rows give 4 answers.
            RespondentContext.Current.Project.Respondents.UpdateRespondentAnswers(answers.Values.SelectMany(keyValuePair => keyValuePair.Values).ToList());
            RespondentContext.Current.Project.Respondents.UpdateRespondentDispositionCode((ISurveyRespondent)RespondentContext.Current.Session.Respondent, bulkAnswer.DispositionCode);
            RespondentContext.Current.Project.Respondents.UpdateLanguage((ISurveyRespondent)RespondentContext.Current.Session.Respondent, bulkAnswer.Language);
            RespondentContext.Current.Project.Respondents.UpdateRespondent(RespondentContext.Current.Session);

            // The survey is ended only after the answers and session have been persisted.
            if (bulkAnswer.EndSurveySession)
            {
                EndSurvey();
            }

            // The response echoes the submitted answers and carries no page.
            return new JsonNetActionResult(new NavigationResultModel
            {
                IsSuccessful = true,
                Respondent = GetRespondent(),
                Answers = AnswersConverter.Convert(answers)
            });
        }

        /// <summary>
        /// Walks question, row and mention, and strips script and style tags from each mention's
        /// Value and OpenEnd. It changes the collection in place, so it must run before the answers
        /// are handed to the data provider.
        /// </summary>
        private void SanitizeAnswers(AnswerCollection answers)
        {
            foreach (var qestionKeyValuePair in answers)
            {
                foreach (var rowKeyValuePair in qestionKeyValuePair.Value)
                {
                    foreach (var mentionKeyValuePair in rowKeyValuePair.Value.Mentions)
                    {
                        mentionKeyValuePair.Value.Value = Html.RemoveHtmlScriptAndStyleTags(mentionKeyValuePair.Value.Value);
                        mentionKeyValuePair.Value.OpenEnd = Html.RemoveHtmlScriptAndStyleTags(mentionKeyValuePair.Value.OpenEnd);
                    }
                }
            }
        }

        /// <summary>
        /// Stores answers for the current page and runs respondent processing with false where Next
        /// passes true. It then returns the page rebuilt from the updated state.
        /// </summary>
        [Compress]
        [ValidateHeaderAntiForgeryToken]
        public JsonNetActionResult SetMentions(IList<AnswerModel> mentions)
        {
            var answers = AnswersConverter.Convert(mentions);
            SurveyHttpContext.Current.RespondentDataProvider.SetAnswers(answers);

            PageDefinition pageDefinition = GetPageDefinitionForRender(RespondentNavigationAction.Current);
            var timeZoneProvider = new S2TimeZoneProvider();
            var pageAnswers = new PageAnswersV2(pageDefinition, timeZoneProvider, answers, pageDefinition.Matrix);

            // Processing runs only when a current page exists.
            if (pageDefinition != null)
            {
                FileTypeQuestionHelper.ConvertBytesAnswersToFiles(pageDefinition, pageAnswers);
                RespondentContext.Current.Project.ProcessRespondent(pageDefinition, pageAnswers, pageAnswers.GetQuestionProviders(), false);
            }

            // The page is fetched again after processing, so the response reflects any changes
            // made by rules.
            pageDefinition = GetPageDefinitionForRender(RespondentNavigationAction.Current);

            return new JsonNetActionResult(new NavigationResultModel
            {
                IsSuccessful = true,
                CurrentPage = PageDefinitionConverter.Convert(pageDefinition),
                Answers = AnswersConverter.Convert(RespondentContext.Current.ClientSideTrackedAnswers)
            });
        }

        /// <summary>
        /// Moves forward and then checks for the end of the survey. GetPageDefinitionForRender and
        /// UpdateNotRenderedQuestionAnswers call back into this method, so a run of empty pages is
        /// skipped through this mutual recursion.
        /// </summary>
        protected PageDefinition NavigateForward()
        {
            PageDefinition pageDefinition = GetPageDefinitionForRender(RespondentNavigationAction.Forward);
            VerifyEndOfSurvey(pageDefinition);

            return pageDefinition;
        }

        private void VerifyEndOfSurvey(PageDefinition page)
        {
            if (IsEndOfSurvey(page))
            {
                EndSurvey();
            }
        }

        /// <summary>
        /// The respondent and then the survey are marked completed. The ids and language are read
        /// before ExitSurvey is called last, and the sentiment call receives them.
        /// </summary>
        private void EndSurvey()
        {
            RespondentContext.Current.Project.MarkRespondentAsCompleted();
            RespondentContext.Current.Project.MarkSurveyAsCompleted();
            var respondentId = RespondentContext.Current.Session.Respondent.Id;
            var surveyId = RespondentContext.Current.Session.SurveyId;
            var language = RespondentContext.Current.Session.Respondent.Language;
            SentimentAnalysisAdapter.ExecuteSentimentAPI(respondentId, surveyId, language);
            RespondentContext.Current.SurveyContext.ExitSurvey();
        }

        /// <summary>
        /// True only on a last page with no unskipped questions. A last page with three skipped
        /// questions gives true, one unskipped question gives false, and any page that is not last
        /// gives false.
        /// </summary>
        private bool IsEndOfSurvey(PageDefinition pageDefinition)
        {
            if (pageDefinition.IsLastPage)
            {
                return pageDefinition.Questions.Where(q => !q.IsSkipped).Count() == 0;
            }

            return false;
        }

        public PageDefinition GetPageDefinitionForRender(RespondentNavigationAction action)
        {
            // Navigates with the given action, answers and removes no-render questions, then
            // removes any that remain.
            PageDefinition pageDefinition = RespondentContext.Current.Project.Navigate(action);
            pageDefinition = UpdateNotRenderedQuestionAnswers(pageDefinition);
            pageDefinition.RemoveQuestions(o => o.Question.HasNoRender);

            // Keeps moving forward while the page is empty and not the last page. A last page is
            // returned even when empty, which lets IsEndOfSurvey detect it.
            while (!pageDefinition.IsLastPage && pageDefinition.Questions.Count() == 0)
            {
                pageDefinition = NavigateForward();
            }

            return pageDefinition;
        }

        [ValidateHeaderAntiForgeryToken]
        public JsonNetActionResult Back(IEnumerable<AnswerModel> answers = null)
        {
            // Submitted answers are stored before moving back, so entries on the page being left
            // are kept.
            if (answers != null && answers.Any())
            {
                AnswerCollection answerCollection = AnswersConverter.Convert(answers);
                RespondentContext.Current.RespondentDataProvider.SetAnswers(answerCollection);
            }

            PageDefinition pageDefinition = null;

            // Each pass navigates backward and removes no-render questions without answering them.
            // An empty result pops one entry from the displayed-page history and tries again, and
            // once the history is empty it goes forward instead.
            while (pageDefinition == null)
            {
                // Get Previous page
                pageDefinition = RespondentContext.Current.Project.Navigate(RespondentNavigationAction.Backward);
                pageDefinition.RemoveQuestions(o => o.Question.HasNoRender);

                // Skip empty pages
                if (pageDefinition.Questions.Count() == 0)
                {
                    pageDefinition = null;

                    RespondentPages respondentPage = RespondentContext.Current.Session.DisplayedPages;
                    if (respondentPage.Count > 0)
                    {
                        respondentPage.Pop();
                    }

                    // The respondent wants to step back to a page he did not displayed before
                    if (respondentPage.Count == 0)
                    {
                        pageDefinition = NavigateForward();
                    }
                }
            }

            // Persists the page reached before recording its displayed questions and variables.
            UpdateRespondent(pageDefinition);

            RespondentContext.Current.Project.Respondents.UpdateDisplayedQuestions(pageDefinition);

            PageModel currentPage = PageDefinitionConverter.Convert(pageDefinition);
            var variables = currentPage.Questions.SelectMany(x => x.Variables.Select(y => y.Name)).ToList();
            RespondentContext.Current.Project.Respondents.UpdateDisplayedVariables(pageDefinition, variables);

            return new JsonNetActionResult(new NavigationResultModel { IsSuccessful = true, CurrentPage = currentPage, Strata = GetPageStrata(pageDefinition) });
        }

        /// <summary>
        /// Ends the interview. The disposition argument is only written to the log; the stored code
        /// comes from the question's termination or defaults to ScreenedOut. The session is
        /// abandoned in every case, and null is returned when there is no respondent or its Id is
        /// not positive.
        /// </summary>
        [ValidateHeaderAntiForgeryToken]
        public Termination Quit(string language, int disposition, int? questionId = null)
        {
            Logger.Trace("Respondent (ID:{0}) requested quit action with disposition code: {1}", RespondentContext.Current.Session.RespondentId, disposition);

            Termination termination = null;
            var respondent = RespondentContext.Current.Session.Respondent;
            if (respondent != null && respondent.Id > 0)
            {
                var terminationFacade = RespondentContext.Current.Project.Settings.Termination;
                DispositionCode? dispositionCode = null;

                if (questionId.HasValue)
                {
                    // A question id may yield both a termination and a disposition code through
                    // the out parameter.
                    termination = terminationFacade.GetTerminationByQuestion(questionId.Value, language, out dispositionCode);
                }

                // When no question id is given, dispositionCode stays null and ScreenedOut is
                // used.
                ExitSurveyHandler.UpdateDisposition(dispositionCode ?? DispositionCode.ScreenedOut);

                RespondentContext.Current.Project.CaseAssignmentManager.Evaluate(RespondentContext.Current.Session.Respondent.Id);

                if (termination == null)
                {
                    // The fallback lookup reads the respondent's disposition code after
                    // UpdateDisposition has run.
                    termination = terminationFacade.GetTermination(RespondentContext.Current.Session.Respondent.DispositionCode, language);
                }
            }

            Session.Abandon();

            return termination;
        }

        public JsonNetActionResult Shortcut(ShortcutModel shortcutModel)
        {
            // The flag chooses between jumping to the next question and quitting, and this is
            // matched against each shortcut's ExitTo.
            ShortcutExitToType exitTo = shortcutModel.ExitToNextQuestion
               ? ShortcutExitToType.NextQuestion
               : ShortcutExitToType.QuitInterview;

            // Takes the first shortcut whose branch block name matches, ignoring case, and whose
            // exit type matches.
            IShortcut shortcut = RespondentContext.Current.Project.GetQuestionnaireDataProvider().GetShorcuts().FirstOrDefault(s =>
                s.BranchToBlock.Name.Equals(shortcutModel.BlockName, StringComparison.InvariantCultureIgnoreCase) &&
                s.ExitTo == exitTo);

            PageDefinition pageDefinition = RespondentContext.Current.Project.Navigate(RespondentNavigationAction.Shortcut, shortcut.Id);

            // The page reached by the shortcut is persisted as the respondent's current page.
            UpdateRespondent(pageDefinition);

            return new JsonNetActionResult(new NavigationResultModel
            {
                IsSuccessful = true,
                CurrentPage = PageDefinitionConverter.Convert(pageDefinition)
            });
        }

        /// <summary>
        /// Handles two cases: a quit button set to branch, and preview navigation to a named
        /// question. In any other case the page stays null when it is converted.
        /// </summary>
        public JsonNetActionResult NavigateTo(string destination, bool isQuitButton = false, bool isPreviewNavigation = false, IEnumerable<AnswerModel> answers = null)
        {
            IProject project = SurveyHttpContext.Current.Project;
            PageDefinition pageDefinition = null;

            if (answers != null && answers.Any())
            {
                AnswerCollection answerCollection = AnswersConverter.Convert(answers);
                RespondentContext.Current.RespondentDataProvider.SetAnswers(answerCollection);
            }

            // This branch runs only when the quit button's action is BranchTo and a positive
            // question id is configured.
            if (isQuitButton && project.Settings.QuitButtonAction == Evsano.API.Settings.QuitButtonActions.BranchTo && project.Settings.QuitButtonBranchToQuestionId > 0)
            {
                SequenceQuestion sequenceQuestion = project.QuestionnaireFlow.QuestionnaireSequence.GetSequenceQuestion(project.Settings.QuitButtonBranchToQuestionId);
                pageDefinition = project.QuestionnaireFlow.GoToQuestionPage(sequenceQuestion);
            }
            else if (project != null & isPreviewNavigation)
            {
                // Builds a one-question history entry with Matrix 1 and the question's block. It
                // clears the current page and pushes the entry before going to that question's
                // page. If the destination is not found, the page stays null.
                RespondentPage displayedPage = new RespondentPage { Matrix = 1 };

                SequenceQuestion sequenceQuestion = SurveyHttpContext.Current.Project.QuestionnaireFlow.QuestionnaireSequence.FindSequenceQuestion(destination);
                if (sequenceQuestion != null)
                {
                    displayedPage.QuestionIds = new List<int> { sequenceQuestion.Id };
                    displayedPage.BlockId = sequenceQuestion.GetBlock().Id;
                    RespondentContext.Current.CurrentPage = null;
                    RespondentContext.Current.Session.DisplayedPages.AddPage(displayedPage);
                    pageDefinition = project.QuestionnaireFlow.GoToQuestionPage(sequenceQuestion);
                }
            }

            return new JsonNetActionResult(new NavigationResultModel { IsSuccessful = true, CurrentPage = PageDefinitionConverter.Convert(pageDefinition) });
        }

        /// <summary>
        /// Runs only for a respondent with a positive Id. It sets the current page before
        /// persisting the session, so the saved state includes it.
        /// </summary>
        private void UpdateRespondent(PageDefinition pageDefinition)
        {
            var respondent = RespondentContext.Current.Session.Respondent;
            if (respondent != null && respondent.Id > 0)
            {
                RespondentContext.Current.Project.Respondents.UpdateRespondentCurrentPage(pageDefinition);
                RespondentContext.Current.Project.Respondents.UpdateRespondent(RespondentContext.Current.Session);
            }
        }

        private IEnumerable<QuotaModel> GetQuestionnaireStrata()
        {
            var questionnaireQuota = RespondentContext.Current.Project.QuestionnaireQuota;
            // Converts every stratum the questionnaire quota knows about.
            return QuotaConverter.Convert(questionnaireQuota.GetStratums(questionnaireQuota.GetStratumIds()));
        }

        private IEnumerable<QuotaModel> GetPageStrata(PageDefinition pageDefinition)
        {
            // Strata are looked up only for a non-null page with quota logic. Otherwise an empty
            // sequence is used, so the converter always receives a sequence.
            var stratums = pageDefinition != null && pageDefinition.HasQuotaLogic
                ? RespondentContext.Current.Project.QuestionnaireQuota.GetStratums(pageDefinition.RequiredClientStratumIds())
                : Enumerable.Empty<Stratum>();

            return QuotaConverter.Convert(stratums);
        }

        /// <summary>
        /// Repeats until the page has no HasNoRender questions. Each such question gets an answer
        /// from its rendering control for every variable that is not a secured temporary one, and
        /// the batch is saved. If the page becomes empty, one history entry is popped, and it moves
        /// forward when the history is then empty; the new page may bring its own no-render
        /// questions.
        /// </summary>
        private PageDefinition UpdateNotRenderedQuestionAnswers(PageDefinition pageDefinition)
        {
            S2Request request = new S2Request();
            var timeZoneProvider = new S2TimeZoneProvider();
            while (pageDefinition.Questions.Any(q => q.Question.HasNoRender))
            {
                List<Answer> answers = new List<Answer>();
                foreach (PageQuestion pageQuestion in pageDefinition.Questions.Where(q => q.Question.HasNoRender))
                {
                    var dataProvider = ControlDataProviderFactory.Get(pageDefinition, pageQuestion, timeZoneProvider);
                    ISurveyControl surveyControl = RenderingProvider.Instance.Engine.GetSurveyControl(dataProvider);
                    foreach (IVariable controlVariable in pageQuestion.DataQuestion.Variables.Where(v => !v.IsSecuredTemporaryVariable))
                    {
                        Answer answer = surveyControl.GetAnswer(controlVariable);
                        // Each answer goes into the data provider as soon as it is computed,
                        // before the next question's control is built.
                        SurveyHttpContext.Current.RespondentDataProvider.SetAnswer(answer, false);
                        answers.Add(answer);
                    }
                }
                RespondentContext.Current.Project.Respondents.UpdateRespondentAnswers(pageDefinition, answers, true, false);

                // Once these questions are removed, the loop ends unless navigating forward brings
                // a new page, so an empty page with remaining history is returned for the caller
                // to handle.
                pageDefinition.RemoveQuestions(o => o.Question.HasNoRender);
                
                if (pageDefinition.IsEmpty)
                {
                    RespondentPages respondentPage = RespondentContext.Current.Session.DisplayedPages;
                    if (respondentPage.Count > 0)
                    {
                        respondentPage.Pop();
                    }

                    if (respondentPage.Count == 0)
                    {
                        pageDefinition = NavigateForward();
                    }
                }
            }
            return pageDefinition;
        }
    }
}
