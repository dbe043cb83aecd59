#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SurveyEngine;
using Torrira.Diagnostic;
using Torrira.SentimentAnalysis;
using Torrira.SurveyEngine.API.SurveyEngine;
using Torrira.SurveyEngine.BLL;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement;
using Torrira.SurveyEngine.BLL.SessionManagement;
using Torrira.SurveyEngine.Web.Helpers;
using Torrira.SurveyEngine.Web.Rendering;

#endregion

namespace Torrira.SurveyEngine.Web
{
    /// <summary>
    /// Base page for the interview. Each request either shows the first page (first GET) or is
    /// driven by postback handlers calling DisplayNextPage, DisplayPreviousPage, DisplayPage or
    /// QuitSurvey.
    /// </summary>
    public abstract class SurveyPageInterview : SurveyPage
    {
        /// <summary>
        ///     v3.3 - Get rid of UseMobileTemplate. Use InitDevice instead. It is impossible for an object to tell its implementation.
        ///     It also must already be known.
        /// </summary>
        public abstract void InitDevice();

        #region Properties

        /// <summary>
        ///     Get or set a value to set this page as a mobile page.
        ///     This value is the synchronization between this page and the MasterPage.
        ///     Note : Record is activate in MasterPage through SetMobile(true)
        /// </summary>
        public bool UseMobilePageRenderer { get; set; }

        /// <summary>
        ///     The requirement for this property was due to the PrefilledAnswers.aspx.cs
        ///     hijacking the Page_Load of this file
        /// </summary>
        public virtual bool IsTraceEnabled
        {
            // Always false here; derived pages that take over page loading can override it.
            get { return false; }
        }

        #endregion

        /// <summary>
        ///     v3.3
        /// </summary>
        /// <returns></returns>
        protected virtual bool RedirectOnPOST()
        {
            return SERequest.AutoRedirectOnPOST;
        }

        /// <summary>
        /// The cast throws if the master page does not implement IStandardPageLayout, so every
        /// interview page needs such a master.
        /// </summary>
        public IStandardPageLayout Layout => (IStandardPageLayout) Master;

        protected override void OnPreInit(EventArgs e)
        {
            // Runs before base PreInit so the device choice, and with it UseMobilePageRenderer, is
            // set before the master and controls are built.
            InitDevice();

            base.OnPreInit(e);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Handle the Preview Start Question.
            HandlePreviewStartQuestion();

            // This line exists only to force the registration of the script __doPostBack. The target control
            // should be made visible or not in the desired code path.
            ClientScript.GetPostBackClientHyperlink(new Control(), string.Empty);

            if (!IsPostBack)
            {
                // A POST that is not a postback means a form was posted to a fresh page; when
                // redirecting is enabled the respondent is sent to default.aspx, and
                // Response.Redirect ends the request so DisplayFirstPage is not reached.
                if (Request.HttpMethod == "POST" && RedirectOnPOST())
                {
                    // The Session was already live at server side.
                    // IIS 6: The client might have recycled the Session cookie.
                    Response.Redirect("default.aspx");
                }

                DisplayFirstPage();
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);


            // Runs in PreRender on every request, so answers changed by any handler earlier in the
            // lifecycle are saved once before output.
            UpdateRespondent();
        }

        private void UpdateRespondent()
        {
            ISurveyRespondent respondent = RespondentContext.Current.Session.Respondent;
            // Respondents without a positive Id are not yet stored, so there is nothing to update.
            if (respondent != null && respondent.Id > 0)
            {
                RespondentContext.Current.Project.Respondents.UpdateRespondent(RespondentContext.Current.Session);
            }
        }

        private bool IsEndOfSurvey(PageDefinition pageDefinition)
        {
            // The survey ends only on the last page when all of its questions are skipped; a last
            // page with visible questions is still shown.
            if (pageDefinition.IsLastPage)
            {
                int nonSkippedQuestions =
                    pageDefinition.Questions.Where(q => !q.IsSkipped).Count();
                if (nonSkippedQuestions == 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        ///     This will perform the following operations:
        ///     - update the page title
        ///     - update the progress bar
        ///     - render the page, ...
        ///     v3.3 - Rename Render to RenderPage to prevent conflicts with the native Render method of ASPX pages
        /// </summary>
        /// <param name="page"></param>
        /// <param name="errors"></param>
        /// <param name="pageAnswers"></param>
        protected virtual void RenderPage(PageDefinition page, VariableErrorMessageCollection errors = null,
            PageAnswers pageAnswers = null)
        {
            Logger.Debug("Rendering Page for RespondentID:{0}", RespondentContext.Current.Session.RespondentId);
            // The current page is recorded before rendering so a later RestartLastPage navigation
            // returns to this page.
            RespondentContext.Current.Project.Respondents.UpdateRespondentCurrentPage(page);

            PageRenderer pageRenderer = GetPageRenderer(page, errors, pageAnswers);
            Layout.NavigationBarTop.CurrentPage = page;
            Layout.NavigationBarBottom.CurrentPage = page;

            Layout.ShortcutsBarTop.CurrentPage = page;
            Layout.ShortcutsBarBottom.CurrentPage = page;

            Layout.ProgressBarTop.CurrentPage = page;
            Layout.ProgressBarBottom.CurrentPage = page;

            Layout.LanguageSelectorTop.CurrentPage = page;
            Layout.LanguageSelectorBottom.CurrentPage = page;

            Layout.PrintResponsesButtonTop.CurrentPage = page;
            Layout.PrintResponsesButtonBottom.CurrentPage = page;


            RenderPageHead(pageRenderer.RenderHead());
            RenderPageStaticContent(pageRenderer.RenderHeader(), pageRenderer.RenderTitle(), GetBlockName(page.BlockId),
                pageRenderer.RenderFooter(),
                pageRenderer.RenderErrors(),
                pageRenderer.GetTranslatableText(ThemeDefaultTextItem.ErrorMessageImage),
                pageRenderer.GetTranslatableText(ThemeDefaultTextItem.SkipLink));
            Page.Header.Title = pageRenderer.GetSurveyTitle();
            // The error flag is true only when a non-empty error collection was passed, as happens
            // when validation fails in DisplayNextPage.
            RenderPageContent(pageRenderer.RenderContent((errors != null && errors.Count > 0), SessionState.IsNewSession,
                Layout.SurveyEngineInformation.RenderLanguage));
            // Kept after RenderPageContent, which reads RenderLanguage from this same control; do
            // not move it earlier.
            Layout.SurveyEngineInformation.CurrentPage = page; // intentionally the last call

            Layout.ChangeUserControlsVisibility(page.Theme);
            Layout.ApplyMainDivAdvancedSettings(page);

            RespondentContext.Current.Project.Respondents.UpdateDisplayedQuestions(page);

            List<string> visibleVariables = new List<string>();
            // Only non-skipped questions count, so the stored displayed variables match what the
            // respondent actually sees.
            foreach (PageQuestion pageQuestion in page.Questions.Where(q => !q.IsSkipped))
            {
                IControlDataProvider pageQuestionDataProvider = ControlDataProviderFactory.Get(page, pageQuestion, new TimeZoneProvider(SERequest));
                visibleVariables.AddRange(PageHelper.GetQuestionVisibleVariableNames(pageQuestionDataProvider));
            }

            RespondentContext.Current.Project.Respondents.UpdateDisplayedVariables(page, visibleVariables);
        }

        protected virtual PageRenderer GetPageRenderer(PageDefinition page, VariableErrorMessageCollection errors,
            PageAnswers pageAnswers)
        {
            if (UseMobilePageRenderer)
            {
                return new MobilePageRenderer(page, Page, errors, pageAnswers);
            }

            return new PageRenderer(page, Page, false, errors, pageAnswers);
        }

        public virtual void RenderPageContent(string htmlContent)
        {
            Layout.QuestionContainer.SetHtml(htmlContent);
        }

        public virtual void RenderPageStaticContent(string header, string title, string blockName, string footer,
            string errors,
            string errorImage, string skipLinkText)
        {
            Layout.PageHeader.SetHtml(header);
            Layout.PageFooter.SetHtml(footer);

            Layout.UpdatePageTitle(title);
            Layout.UpdatePageBlockName(blockName);
            Layout.UpdateErrors(errors, errorImage);
            Layout.UpdateSkipLinkText(skipLinkText);
        }

        public virtual void RenderPageHead(string htmlContent)
        {
            LiteralControl lcContent = new LiteralControl(htmlContent);
            Header.Controls.Add(lcContent);
        }

        public void DisplayFirstPage()
        {
            PageDefinition page = null;
            // A session that already has displayed pages resumes its last page instead of moving
            // forward, so a reload does not skip a page.
            if (RespondentContext.IsInitialized && RespondentContext.Current.Session != null &&
                RespondentContext.Current.Session.DisplayedPages.Count > 0)
            {
                page = GetPageDefinitionForRender(RespondentNavigationAction.Current);
            }
            else
            {
                page = GetPageDefinitionForRender(RespondentNavigationAction.Forward);
            }

            // The first page can itself be an empty last page, which completes the survey without
            // showing any questions.
            VerifyEndOfSurvey(page);
            RenderPage(page);
        }

        public void DisplayCurrentPage()
        {
            RenderPage(GetPageDefinitionForRender(RespondentNavigationAction.Current));
        }

        protected PageDefinition NavigateForward()
        {
            // Processed moves past the page whose answers were just saved; the result can be the
            // end of the survey.
            PageDefinition page = GetPageDefinitionForRender(RespondentNavigationAction.Forward);
            VerifyEndOfSurvey(page);

            return page;
        }

        private void VerifyEndOfSurvey(PageDefinition page)
        {
            if (IsEndOfSurvey(page))
            {
                // Completion is marked before the sentiment call, so a failure there, which is
                // only logged, never leaves the respondent incomplete.
                RespondentContext.Current.Project.MarkRespondentAsCompleted();
                RespondentContext.Current.Project.MarkSurveyAsCompleted();
                try
                {
                    int respondentId = RespondentContext.Current.Session.Respondent.Id;
                    int surveyId = RespondentContext.Current.Session.SurveyId;
                    string language = RespondentContext.Current.Session.Respondent.Language;

                    SentimentAnalysisAdapter.ExecuteSentimentAPI(respondentId, surveyId, language);
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                }

                RespondentContext.Current.SurveyContext.ExitSurvey();
            }
        }

        public PageDefinition GetPageDefinitionForRender(RespondentNavigationAction action)
        {
            PageDefinition page = RespondentContext.Current.Project.Navigate(action);
            //Execute render:false questions
            if (ExecuteNotRenderableQuestions(page) && !page.IsLastPage && page.Questions.Count() == 0)
            {
                page = NavigateForward();
            }

            return page;
        }

        public void DisplayPreviousPage()
        {
            PageDefinition page = null;
            // Steps back until a page with renderable questions is found. Each empty page is
            // popped from the history. When the history runs out, the engine moves forward
            // instead, which ends the loop.
            while (null == page)
            {
                page = RespondentContext.Current.Project.Navigate(RespondentNavigationAction.Backward);
                //Empty skip pages (usually render:{false} pages) do not show up, instead we continue backwards
                /* We have to remove all questions and check count instead of just one question by one,
                 * we need to check not only if question is hidden, but also if skip logic applies to it */
                page.RemoveQuestions(o => o.Question.HasNoRender);
                if (page.Questions.Count() == 0)
                {
                    page = null;
                    RespondentPages displayedPages = RespondentContext.Current.Session.DisplayedPages;
                    if (displayedPages.Count > 0)
                    {
                        displayedPages.Pop();
                    }

                    if (displayedPages.Count == 0)
                    {
                        page = NavigateForward();
                    }
                }
            }

            RenderPage(page);
        }

        public void DisplayNextPage()
        {
            Logger.Trace("Respondent (ID:{0}) requested next question",
                RespondentContext.Current.Session.RespondentId);
            // Current returns the page that was shown. Its answers are read from this
            // postback and checked against it.
            PageDefinition themePage = RespondentContext.Current.Project.Navigate(RespondentNavigationAction.Current);

            TimeZoneProvider timezoneProvider = new TimeZoneProvider(SERequest);
            // Answers carrying dates use the browser offset and generation timestamp sent with the
            // request.
            PageAnswers pageAnswers = new PageAnswers(themePage, timezoneProvider);

            QuestionTypeValidator.PageValidator pageValidator = new QuestionTypeValidator.PageValidator();

            if (themePage == null)
            {
                // The last question was reached and does not need validation
                RenderPage(NavigateForward());
            }
            else
            {
                // A flow execution error blocks saving even when validation passes; the same page
                // is then shown again, with any validation errors.
                if (!RespondentContext.Current.InvalidFlowExecutionOccured &&
                    pageValidator.Validate(pageAnswers.GetQuestionProviders(), pageAnswers))
                {
                    //Save Files before processing Respondent
                    RespondentContext.Current.Project.Respondents.SaveRespondentFiles(pageAnswers.GetQuestionProviders(),
                        pageAnswers);

                    // The questions were successfully validated - we can proceed with the respondent processing

                    // Process Respondent Reachable Stats
                    RespondentContext.Current.Project.ProcessRespondent(themePage, pageAnswers,
                        pageAnswers.GetQuestionProviders(), true);

                    // Save all the answers that were changed since last update
                    UpdateRespondent();

                    // Records all the questions we saw
                    RespondentContext.Current.Project.Respondents.UpdateTraversedQuestions(themePage);

                    List<string> visibleVariables = new List<string>();
                    foreach (PageQuestion pageQuestion in themePage.Questions.Where(q => !q.IsSkipped))
                    {
                        IControlDataProvider pageQuestionDataProvider =
                            ControlDataProviderFactory.Get(themePage, pageQuestion, timezoneProvider);
                        visibleVariables.AddRange(PageHelper.GetQuestionVisibleVariableNames(pageQuestionDataProvider));
                    }

                    RespondentContext.Current.Project.Respondents.UpdateDisplayedVariables(themePage, visibleVariables);

                    // Get the next display page
                    RenderPage(NavigateForward());
                }
                else
                {
                    RenderPage(themePage, pageValidator.Errors, pageAnswers);
                }
            }
        }

        /// <summary>
        ///     This method allows sending pages which are not render-able to the QBLL.
        ///     The QBLL will be able to alter the response object in OnSave event handlers.
        ///     This will be saved to the database
        /// </summary>
        /// <param name="pageDefinition"></param>
        /// <returns></returns>
        private bool ExecuteNotRenderableQuestions(PageDefinition pageDefinition)
        {
            // This removes the hidden questions from the page passed in as well as collecting
            // them, so callers see a page with only renderable questions.
            List<PageQuestion> data = pageDefinition.RemoveQuestions(o => o.Question.HasNoRender);
            if (data.Count > 0)
            {
                PageDefinition pd = new PageDefinition
                {
                    BlockId = pageDefinition.BlockId,
                    Language = pageDefinition.Language,
                    Matrix = pageDefinition.Matrix
                };
                pd.AddQuestions(data);
                // The page has no controls, so empty providers and a null time zone provider are
                // passed. OnSave handlers can still change the response before it is saved.
                RespondentContext.Current.Project.ProcessRespondent(pd, new PageAnswers(pd, null), Enumerable.Empty<IControlDataProvider>(), true);
                return true;
            }

            return false;
        }

        public void DisplayPage(int _shortcutId)
        {
            Logger.Trace("Respondent (ID:{0}) requested shortcut (ID:{1})",
                RespondentContext.Current.Session.RespondentId, _shortcutId);
            RenderPage(RespondentContext.Current.Project.Navigate(RespondentNavigationAction.Shortcut, _shortcutId));
        }

        public void QuitSurvey()
        {
            IProject project = RespondentContext.Current.Project;
            SequenceQuestion quitButtonBranchToQuestion = null;
            // Branching applies only when the setting is BRANCH_TO_QUESTION and the question id is
            // positive. If the question is not found, the survey is closed instead.
            if (project.Settings.QuitButtonAction ==
                Evsano.API.Settings.QuitButtonActions.BranchTo &&
                project.Settings.QuitButtonBranchToQuestionId > 0)
            {
                quitButtonBranchToQuestion =
                    project.QuestionnaireFlow.QuestionnaireSequence.GetSequenceQuestion(
                        project.Settings.QuitButtonBranchToQuestionId);
            }

            // not stopping survey. going back to last question
            if (quitButtonBranchToQuestion != null)
            {
                RenderPage(
                    project.QuestionnaireFlow.GoToQuestionPage(quitButtonBranchToQuestion));
                return;
            }

            // close the survey
            project.QuitSurvey();
        }

        /// <summary>
        ///     v3.2 Update respondent language if specified, else keep sync with respondent's language
        /// </summary>
        /// <param name="language"></param>
        public void UpdateRespondentLanguage(string language)
        {
            // A null or blank value keeps the current language. Setting an equal value is skipped.
            if (!string.IsNullOrWhiteSpace(language) && RespondentContext.Current.Session.Respondent.Language != language)
            {
                RespondentContext.Current.Session.Respondent.Language = language;
            }
        }

        /// <summary>
        ///     S² Support TimeZone change of respondent
        /// </summary>
        /// <param name="olsonTimeZoneId"></param>
        public void UpdateRespondentTimeZone(string olsonTimeZoneId)
        {
            if (string.IsNullOrWhiteSpace(olsonTimeZoneId))
            {
                return;
            }

            // Olson ids are mapped to a TimeZoneInfo. Ids with no mapping are only traced and
            // leave the respondent's time zone unchanged.
            TimeZoneInfo timeZoneInfo = TimeZoneHelper.OlsonTimeZoneToTimeZoneInfo(olsonTimeZoneId);
            if (timeZoneInfo == null)
            {
                // drop out
                Logger.Trace("Time zone {0} is not found ", olsonTimeZoneId);
                return;
            }

            string timeZoneId = timeZoneInfo.Id;

            if (RespondentContext.Current.Session.Respondent.TimeZone == timeZoneId)
            {
                // ignore
                return;
            }

            // Changing timezone involves erasing cache and going back to the beginning of the survey
            RespondentContext.Current.Session.Respondent.TimeZone = timeZoneId;
            // After a time zone change, page history, current page and cached answer data are
            // cleared so navigation starts again from the beginning under the new zone.
            RespondentContext.Current.Session.DisplayedPages.Clear();
            RespondentContext.Current.CurrentPage = null;
            RespondentContext.Current.RespondentDataProvider.Clear();
        }

        private string GetBlockName(int blockId)
        {
            string basicControlName = null;
            IQuestionnaireDataProvider questionnaire = RespondentContext.Current.Project.GetQuestionnaireDataProvider();
            if (questionnaire != null)
            {
                IBlock block = questionnaire.GetBlock(blockId);
                if (block != null)
                {
                    // Spaces become underscores, for example "Block One" gives "Block_One".
                    // Returns null when there is no questionnaire or block.
                    basicControlName = block.Name.Replace(" ", "_");
                }
            }

            return basicControlName;
        }

        private void HandlePreviewStartQuestion()
        {
            if (PageSurveyMode == ProjectMode.Preview)
            {
                int? startQuestionId = SERequest.StartQuestionId;
                if (startQuestionId.HasValue)
                {
                    // Only in preview mode: a start question id in the request transfers straight
                    // to that question.
                    SurveyHttpContext.Current.Transfer(startQuestionId.Value, false, false);
                }
            }
        }
    }
}
