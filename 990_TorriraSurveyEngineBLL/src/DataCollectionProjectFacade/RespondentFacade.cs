namespace Torrira.SurveyEngine.BLL.DataCollectionProjectFacade
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.Http;
    using System.Web;

    using Evsano.API;
    using Evsano.API.CustomSurveyAccessMode;
    using Evsano.API.Enums;
    using Evsano.API.Enums.Client;
    using Evsano.API.Entities;
    using Evsano.API.Exceptions;
    using Evsano.API.Exceptions.SurveyEngine;
    using Evsano.API.Settings;
    using Evsano.API.Survey;
    using Evsano.API.SurveyEngine;
    using Evsano.Data;
    using Evsano.Framework.Configuration;
    using Evsano.Model.ClientDatabase;
    using Torrira.Diagnostic;
    using MelviVio.Web.Controls;
    using Torrira.SurveyEngine.BLL.Context;
    using Torrira.SurveyEngine.BLL.QuestionnaireManagement;
    using Torrira.SurveyEngine.BLL.SessionManagement;
    using Torrira.SurveyEngine.DAL;

    using Distribution = Evsano.API.SurveyEngine.Distribution;

    /// <summary>
    /// Works on one project per instance; every respondent it touches is read from or written to
    /// RespondentContext.Current, and all persistence goes through the injected DataManager.
    /// </summary>
    public class RespondentFacade
    {
        #region Constants
        /// <summary>
        /// Threshold used by ValidateMinimumAnswers; the count is of answered variables across
        /// displayed questions, not of whole questions, so one question with five answered
        /// variables is enough to reach it.
        /// </summary>
        private const int MinAnsweredQuestionsForLicense = 5;
        static readonly HttpClient httpClient = new HttpClient();
        #endregion
        #region Members

        /// <summary>
        /// Project whose settings, questionnaire flow, quotas, panel and license facade drive every
        /// decision here; it is also copied into RespondentContext.Current.Project when the session
        /// is updated.
        /// </summary>
        private IProject project;

        #endregion
        #region Properties
        /// <summary>
        /// Store for respondents, answers and display history; ResetAnswers only acts when this is
        /// an InMemoryRespondentDataManager.
        /// </summary>
        public IRespondentDataManager DataManager { get; private set; }

        /// <summary>
        /// Question type names whose questions are ignored when counting answers toward the license
        /// threshold.
        /// </summary>
        private readonly String[] minAnsweredExcludedTypes = new string[] { "Description", "RespondentMetaData", "Timer" };

        #endregion

        #region Constructors

        /// <summary>
        /// Keeps both arguments as given; nothing is loaded until one of the InitializeRespondent
        /// overloads or another method is called.
        /// </summary>
        public RespondentFacade(IProject project, IRespondentDataManager respondentDataManager)
        {
            this.project = project;
            this.DataManager = respondentDataManager;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Loads by numeric id without reading the last history, then runs the same post-load
        /// sequence as the PIN overload; in report mode only the session is updated and no
        /// validation or history is done.
        /// </summary>
        public IRespondent InitializeRespondent(int id, string defaultLanguage, int invitationId, int distributionId, bool reportMode = false)
        {
            Logger.Trace("InitializeRespondent id={0}, defaultLanguage={1}, invitationId={2}, distributionId={3}", id, defaultLanguage, invitationId, distributionId);

            // Marks the session as initializing before any lookup, so the state is already set if
            // loading or validation throws.
            RespondentContext.Current.Session.State = RespondentSessionState.Initializing;

            ISurveyRespondent resp = LoadRespondentFromDatabase(id, false);
            ExecutePostRespondentLoadActions(resp, defaultLanguage, invitationId, distributionId, reportMode);

            return resp;
        }

        /// <summary>
        /// Chooses how to obtain the respondent from specificMode when given, otherwise from the
        /// project's access mode; any mode not listed in the switch leaves the respondent null,
        /// which ValidateRespondentRetrieval then rejects with RespondentPinNotFoundException
        /// unless report mode skips validation.
        /// </summary>
        public ISurveyRespondent InitializeRespondent(string pin, string defaultLanguage, int invitationId, int distributionId, bool reportMode = false, SurveyAccessModes? specificMode = null)
        {
            Logger.Trace("InitializeRespondent _pin={0}, _invitationId={1}, _defaultLanguage={2}", pin, invitationId, defaultLanguage);

            RespondentContext.Current.Session.State = RespondentSessionState.Initializing;

            ISurveyRespondent respondent = null;

            switch (specificMode ?? project.Settings.SurveyAccessMode)
            {
                case SurveyAccessModes.Pin:
                case SurveyAccessModes.OpenAccess:
                case SurveyAccessModes.InvitationOnly:

                    // The empty-PIN guard means LoadRespondentFromDatabase never throws its
                    // RespondentPinRequiredException from this path; an empty PIN simply leaves
                    // the respondent null.
                    if (!string.IsNullOrEmpty(pin))
                    {
                        respondent = LoadRespondentFromDatabase(pin);
                    }

                    // Creating a new respondent depends on the project's own setting, not on
                    // specificMode, so forcing Pin mode for an open-access project still lets an
                    // unknown or missing PIN produce a fresh respondent.
                    if (null == respondent && project.Settings.SurveyAccessMode == SurveyAccessModes.OpenAccess)
                    {
                        respondent = DataManager.NewRespondent(((IProjectSettings)project.Settings).AutoGeneratePinMask);
                    }

                    break;

                case SurveyAccessModes.Preview:

                    // Preview reuses whatever respondent is already on the session rather than
                    // reading the database.
                    respondent = RespondentContext.Current.Session.Respondent;
                    break;

                case SurveyAccessModes.Custom:

                    respondent = ConfigManager.CustomAccessModeConfig.CustomAccess.LoadRespondent(new CustomSurveyAccessProjectFacade(project));
                    break;
            }

            ExecutePostRespondentLoadActions(respondent, defaultLanguage, invitationId, distributionId, reportMode);

            return respondent;
        }

        /// <summary>
        /// Unlike InitializeRespondent, this reads the last history record and does not touch the
        /// session or run any validation.
        /// </summary>
        public ISurveyRespondent GetRespondent(int _respondentId)
        {
            return this.LoadRespondentFromDatabase(_respondentId, true);
        }

        /// <summary>
        /// Report mode only puts the respondent and project on the session; the full validation and
        /// history path is used otherwise.
        /// </summary>
        private void ExecutePostRespondentLoadActions(ISurveyRespondent respondent, string defaultLanguage, int invitationId, int distributionId, bool reportMode)
        {
            if (reportMode)
            {
                this.UpdateCurrentRespondentSession(respondent);
            }
            else
            {
                this.ExecutePostRespondentLoadActions(respondent, defaultLanguage, invitationId, distributionId);
            }
        }

        /// <summary>
        /// The order matters: the session must hold the respondent before device checks, URL
        /// imports and exits, because those read RespondentContext.Current.Session.Respondent, and
        /// DistributionId must be set on the history before UpdateInvitation reads it for the SMS
        /// status.
        /// </summary>
        private void ExecutePostRespondentLoadActions(ISurveyRespondent respondent, string defaultLanguage, int invitationId, int distributionId)
        {
            // Throws for a missing, inactive, expired or no-longer-reachable respondent, so
            // nothing below runs for a rejected respondent.
            this.ValidateRespondentRetrieval(respondent);

            this.UpdateCurrentRespondentSession(respondent);

            // Resolves a missing distribution id from the invitation before it is written into the
            // new history record.
            distributionId = this.GetDistributionByInvitation(distributionId, invitationId);

            this.CreateRespondentHistoric(respondent, defaultLanguage, distributionId);

            // May call TranferToExitSurvey for a blocked device type, but execution continues
            // through the remaining steps afterwards.
            this.ValidateDevice(respondent);

            this.ValidateLastCompletedQuestion(respondent);

            this.InitializeQuotas();

            // Set here so UpdateInvitation can see the distribution when deciding whether to
            // update the SMS status.
            respondent.Historic.DistributionId = distributionId;

            this.UpdateInvitation(respondent, invitationId, EmailInvitationStatus.Opened, SMSMessageStatus.Active);

            this.UpdateRespondentAnswersFromPanel(respondent);

            this.ImportAnswersFromURL();

            this.UpdateRespondentHistoricDistributionId(respondent, distributionId);

            this.UpdateRespondentHistoricStartQuestion(respondent);

            // Runs after quotas are initialised and answers imported, so the strata checked
            // include panel and URL values.
            this.ValidateRespondentQuotaStatus(respondent);

            this.UpdateRespondentOnlineStatus(respondent, true);
        }

        /// <summary>
        /// Only fills in a distribution when none was passed and an invitation exists; for example
        /// (0, 42) returns the id of the email distribution for invitation 42 or 0 if none is
        /// found, while (7, 42) returns 7 unchanged.
        /// </summary>
        public int GetDistributionByInvitation(int distributionId, int invitationId)
        {
            if (distributionId == 0 && invitationId > 0)
            {
                EmailDistributionDTO emailDistribution = DataContext.Current.Distribute.GetEmailDistributionByInvitation(invitationId);
                if (emailDistribution != null)
                {
                    distributionId = emailDistribution.Id;
                }

            }
            return distributionId;
        }
        public void UpdateRespondentOnlineStatus(ISurveyRespondent _respondent, Boolean _isOnline)
        {
            DataManager.UpdateRespondentOnlineStatus(_respondent, _isOnline);
        }

        /// <summary>
        /// Checks run in a fixed order: existence, active flag, expiry, then the save-and-continue
        /// rule; the first failing check decides which exception is thrown.
        /// </summary>
        private void ValidateRespondentRetrieval(IRespondent respondent)
        {

            // A respondent with id 0 or less counts as not found; the PIN is passed when
            // available, otherwise an empty string.
            if (null == respondent || respondent.Id <= 0)
            {
                throw new RespondentPinNotFoundException((respondent != null ? respondent.Pin : string.Empty));
            }

            if (!respondent.IsActive)
            {
                // Survey and Module projects report an inactive link without the respondent; other
                // modes report a disabled test and include the respondent.
                if (project.Settings.Mode == ProjectMode.Survey || project.Settings.Mode == ProjectMode.Module)
                {
                    throw new InvalidSurveyAccessException(InvalidSurveyAccessException.ExceptionReason.LinkIsNotActive, null);
                }
                else
                {
                    throw new InvalidSurveyAccessException(InvalidSurveyAccessException.ExceptionReason.TestIsDisabled, respondent);
                }
            }

            // Expiry is compared against UTC, and an expiry equal to the current instant already
            // counts as expired.
            if (respondent.AccessExpiration != null && respondent.AccessExpiration <= DateTime.UtcNow)
            {
                throw new RespondentAccessExpiredException(respondent.AccessExpiration.Value, respondent.Language);
            }

            // Because && binds tighter than ||, this throws when either (Survey mode, AccessCount
            // above 0 and the NotCompleted option) holds or (the OnlyCompleted option and the
            // respondent is completed) holds; for example a Survey respondent with AccessCount 1
            // under NotCompleted is rejected, and a completed respondent under OnlyCompleted is
            // rejected in any mode. AccessCount is read before CreateRespondentHistoric increments
            // it.
            if ((project.Settings.Mode == ProjectMode.Survey ? respondent.AccessCount : 0) > 0 &&
                project.Settings.AllowSaveNContinue == AllowSaveNContinueOptions.NotCompleted || (project.Settings.AllowSaveNContinue == AllowSaveNContinueOptions.OnlyCompleted && respondent.IsCompleted))
            {
                throw new InvalidSurveyAccessException(InvalidSurveyAccessException.ExceptionReason.SurveyUnreachable, respondent);
            }
        }

        /// <summary>
        /// Each device type is checked against its own handling setting; any value other than None
        /// exits with DeviceNotSupported, and at most one exit is triggered.
        /// </summary>
        private void ValidateDevice(IRespondent respondent)
        {
            Device currentDevice = RespondentContext.Current.Session.Device;
            if (currentDevice.Type == DeviceType.Unknown && project.Settings.UnknownDeviceHandling != TerminationActions.None)
            {
                this.TranferToExitSurvey(DispositionCode.DeviceNotSupported);
                return;
            }
            if (currentDevice.Type == DeviceType.Unsupported && project.Settings.UnsupportedDeviceHandling != TerminationActions.None)
            {
                this.TranferToExitSurvey(DispositionCode.DeviceNotSupported);
                return;
            }
            if (currentDevice.Type == DeviceType.Smartphone && project.Settings.MobileDeviceHandling != TerminationActions.None)
            {
                this.TranferToExitSurvey(DispositionCode.DeviceNotSupported);
                return;
            }
            if (currentDevice.Type == DeviceType.Tablet && project.Settings.TabletDeviceHandling != TerminationActions.None)
            {
                this.TranferToExitSurvey(DispositionCode.DeviceNotSupported);
                return;
            }
        }

        /// <summary>
        /// Normalises the stored progress pointer: the id is kept if it still resolves, otherwise
        /// the question is looked up by its stored name, and if neither resolves the pointer is
        /// reset to 0.
        /// </summary>
        private void ValidateLastCompletedQuestion(IRespondent respondent)
        {
            SequenceQuestion question = null;
            if (respondent.LastCompletedQuestion > 0)
            {
                // handling deleted question with last completed question id
                question = project.QuestionnaireFlow.QuestionnaireSequence.GetSequenceQuestion(respondent.LastCompletedQuestion);
                if (question == null && !String.IsNullOrEmpty(respondent.LastCompletedQuestionName))
                {
                    question = project.QuestionnaireFlow.QuestionnaireSequence.FindSequenceQuestion(respondent.LastCompletedQuestionName);
                }
            }
            // Storing the resolved question's id means a question found by name replaces a stale
            // id with its current id.
            respondent.LastCompletedQuestion = question != null ? question.Id : (Int32)0;
        }

        private void InitializeQuotas()
        {
            // The same InitializeQuotas(true) call is made on every initialisation.
            project.QuestionnaireQuota.InitializeQuotas(true);
        }

        /// <summary>
        /// Both values are read by later steps through RespondentContext, so this must run before
        /// any method that uses the session respondent or project.
        /// </summary>
        private void UpdateCurrentRespondentSession(ISurveyRespondent _respondent)
        {
            RespondentContext.Current.Session.Respondent = _respondent;
            RespondentContext.Current.Project = project;

        }

        /// <summary>
        /// The invitation status and the session's InvitationId are set only for a positive
        /// invitation id; the SMS status is set independently whenever the respondent has a phone
        /// and the history already carries a positive distribution id.
        /// </summary>
        public virtual void UpdateInvitation(IRespondent respondent, int invitationId, EmailInvitationStatus status, SMSMessageStatus smsStatus)
        {
            if (invitationId > 0)
            {
                DataContext.Current.Distribute.SetInvitationSurveyStatus(project.Settings.Id, invitationId, respondent.Id, status);

                RespondentContext.Current.Session.InvitationId = invitationId;
            }

            if (!string.IsNullOrEmpty(respondent.Phone) && respondent.Historic.DistributionId > 0)
            {
                DataContext.Current.Distribute.SetSMSDistributionSurveyStatus(project.Settings.Id, respondent.Historic.DistributionId, respondent.Id, respondent.Phone, smsStatus);
            }
        }

        /// <summary>
        /// Every panelist attribute value for this respondent is stored as an answer, overwriting
        /// any existing answer for the same variable.
        /// </summary>
        private void UpdateRespondentAnswersFromPanel(ISurveyRespondent respondent)
        {
            foreach (var pa in project.Panel.GetAllPanelistAttributeValues(respondent))
            {
                DataManager.SetAnswer(respondent, pa);
            }
        }

        private void ImportAnswersFromURL()
        {
            // Add the Respondent answers after history because context information needs to be set on the database layer for error logging.
            if (RespondentContext.Current.UrlImportValues != null)
            {
                // Quotas are updated for the imported variables, so a URL value can move the
                // respondent out of quota during initialisation.
                this.UpdateRespondentAnswers(null, RespondentContext.Current.UrlImportValues, updateQuotas: true);
                // Cleared so the same URL values are not imported again on a later initialisation
                // in this context.
                RespondentContext.Current.UrlImportValues = null;
            }
        }

        /// <summary>
        /// Gets the current distribution info for the respondent.
        /// </summary>
        public Distribution GetCurrentDistributionInfo()
        {
            Distribution distributionInfo = null;
            // Returns null when there is no history, the history has distribution id 0, or the
            // distribution no longer exists; otherwise only the id, name and type are copied.
            if (RespondentContext.Current.Session.Respondent.Historic != null && RespondentContext.Current.Session.Respondent.Historic.DistributionId > 0)
            {
                Evsano.Model.ClientDatabase.Distribution distribution = DataContext.Current.Distribute.GetDistribution(RespondentContext.Current.Session.Respondent.Historic.DistributionId);
                if (distribution != null)
                {
                    distributionInfo = new Distribution()
                    {
                        Id = distribution.Id,
                        Name = distribution.Name,
                        Type = distribution.Type
                    };
                }

            }
            return distributionInfo;
        }

        /// <summary>
        /// Language is chosen in priority order: the requested language lowercased if the project
        /// offers it, else the respondent's current language if the project offers it, else the
        /// project default; for example "EN" becomes "en" when the project lists "en".
        /// </summary>
        private void CreateRespondentHistoric(ISurveyRespondent respondent, string defaultLanguage, int distributionId)
        {
            var lowerCaseLanguage = defaultLanguage?.ToLowerInvariant();

            if (!string.IsNullOrEmpty(lowerCaseLanguage) && project.Languages.Contains(lowerCaseLanguage))
            {
                Logger.Trace(default(int?), "CreateRespondentHistoric", "Set default language " + lowerCaseLanguage);
                respondent.Language = lowerCaseLanguage;
            }
            else if (string.IsNullOrEmpty(respondent.Language) || !project.Languages.Contains(respondent.Language))
            {
                Logger.Trace(default(int?), "CreateRespondentHistoric", "Set project language " + project.Settings.Language);
                respondent.Language = project.Settings.Language;
            }

            // Preview runs record no request details and do not increase AccessCount, so they do
            // not count as a visit for the save-and-continue rule or the license session check.
            if (project.Settings.Mode != ProjectMode.Preview)
            {
                HttpRequest httpRequest = HttpContext.Current.Request;
                respondent.IpAddress = GetRespondentIpAddress(httpRequest);
                respondent.UserAgent = httpRequest.UserAgent;
                respondent.HttpReferrer = (httpRequest.UrlReferrer == null) ? null : httpRequest.UrlReferrer.ToString();
                // The incremented count is the value AcquireSurveyLicense later stores in
                // LicenseAcquiredSession and compares against.
                respondent.AccessCount++;
            }

            // Written after the request details are set so the history captures them together with
            // the session device and resolved distribution.
            this.DataManager.CreateNewRespondentHistory(respondent, RespondentContext.Current.Session.Device, distributionId);
        }

        /// <summary>
        /// Returns an empty string when the client disables IP persistence; otherwise it prefers
        /// the X-Forwarded-For header over REMOTE_ADDR and falls back to UserHostAddress if both
        /// give an empty value.
        /// </summary>
        public string GetRespondentIpAddress(HttpRequest request)
        {
            var respondendIp = string.Empty;

            if (!project.Client.Settings.DisableRespondentIpPersistence)
            {
                respondendIp = !string.IsNullOrEmpty(request.ServerVariables["HTTP_X_FORWARDED_FOR"]) ? request.ServerVariables["HTTP_X_FORWARDED_FOR"] : request.ServerVariables["REMOTE_ADDR"];

                // A forwarded header listing several hops keeps only the first entry, trimmed; a
                // header of "first, second" yields "first".
                if (respondendIp.Contains(","))
                {
                    respondendIp = respondendIp.Split(',').First().Trim();
                }

                if (string.IsNullOrEmpty(respondendIp))
                {
                    respondendIp = request.UserHostAddress;
                }
            }

            return respondendIp;
        }

        /// <summary>
        /// The history's start and last completed question are both set to the name of the question
        /// the respondent will land on, which is an empty string if none can be found.
        /// </summary>
        private void UpdateRespondentHistoricStartQuestion(ISurveyRespondent respondent)
        {
            bool isStartOrResumeQuestion;

            respondent.Historic.StartQuestion = SetRespondentCurrentQuestion(respondent, GetStartingQuestion(respondent, out isStartOrResumeQuestion), isStartOrResumeQuestion);
            respondent.Historic.LastCompletedQuestion = respondent.Historic.StartQuestion;

            // Only a page already on the context is rebuilt; when there is none, only the history
            // fields are updated.
            if (RespondentContext.Current.CurrentPage != null)
            {
                /* In case there is a starting question for a modified resume (e.g. respondent continuing on another device).
                 * The session Navigation history needs to be updated with the start question mapped qid.
                 * Otherwise the SetHomePage leads the respondent to an exit page. */
                if (IsRespondentResumedAtResumePage(respondent))
                {
                    this.UpdateCurrentPageFromHistoric(new RespondentResumePage(RespondentContext.Current.CurrentPage));
                }
                else if (IsRespondentAtStartPage(RespondentContext.Current.CurrentPage))
                {
                    this.UpdateCurrentPageFromHistoric(new RespondentStartPage(RespondentContext.Current.CurrentPage));
                }
            }
        }

        /// <summary>
        /// Replaces the top entry of the displayed-pages stack with the rebuilt page, so navigation
        /// history holds the new page instead of the one it was built from.
        /// </summary>
        private void UpdateCurrentPageFromHistoric(RespondentPage page)
        {
            RespondentContext.Current.CurrentPage = page;
            RespondentContext.Current.Session.DisplayedPages.Pop();
            RespondentContext.Current.Session.DisplayedPages.AddPage(RespondentContext.Current.CurrentPage);
        }

        /// <summary>
        /// Repeats the assignment already made before UpdateInvitation, so the history holds the
        /// resolved id.
        /// </summary>
        private void UpdateRespondentHistoricDistributionId(ISurveyRespondent respondent, int distributionId)
        {
            respondent.Historic.DistributionId = distributionId;
        }

        /// <summary>
        /// Only Survey and Module modes check quotas here; a full or closed quota then follows the
        /// project's out-of-quota action.
        /// </summary>
        private void ValidateRespondentQuotaStatus(ISurveyRespondent respondent)
        {
            if (RespondentContext.Current.ProjectMode == ProjectMode.Survey || RespondentContext.Current.ProjectMode == ProjectMode.Module)
            {
                if (project.QuestionnaireQuota.AreQuotasMetOrClosed(RespondentContext.Current.Session.Strata))
                {
                    ExecuteSurveyForOutOfQuota(respondent);
                }
            }
        }

        /// <summary>
        /// Reads by PIN without the last history; an empty PIN throws
        /// RespondentPinRequiredException carrying the client and project ids.
        /// </summary>
        private ISurveyRespondent LoadRespondentFromDatabase(String _pin)
        {
            if (String.IsNullOrEmpty(_pin))
            {
                throw new RespondentPinRequiredException(project.Settings.ClientId, project.Settings.Id);
            }
            return DataManager.GetRespondent(_pin, false);
        }

        private ISurveyRespondent LoadRespondentFromDatabase(Int32 _id, Boolean readLastHistory)
        {
            return DataManager.GetRespondent(_id, readLastHistory);
        }

        /// <summary>
        /// Does nothing when the respondent has no resolvable last completed question; otherwise
        /// the sequence is rewound, advanced one step and recalculated from that question with both
        /// flags false.
        /// </summary>
        public void ResumeRespondentQuestionFlow(RespondentQuestionSequence respondentSequence)
        {
            ISurveyRespondent respondent = RespondentContext.Current.Session.Respondent;
            SequenceQuestion lastCompletedQuestion = GetLastCompletedQuestion(respondent);
            if (lastCompletedQuestion != null)
            {
                respondentSequence.Reset();
                respondentSequence.MoveNext();
                project.QuestionnaireFlow.RecalculateRespondentQuestionsFlow(lastCompletedQuestion, respondentSequence, false, false);
            }
        }

        /// <summary>
        /// Returns the name of the question the respondent will see next: the first question on the
        /// page computed from the given question, or, with no question, the first SequenceQuestion
        /// reached from the current page before a SequenceEnd; empty string when neither yields
        /// one.
        /// </summary>
        private string SetRespondentCurrentQuestion(ISurveyRespondent respondent, SequenceQuestion question, Boolean isStartOrResumeQuestion)
        {
            string currentVariable = string.Empty;

            if (question != null)
            {
                PageDefinition nextPage = null;

                // The recalculation sequence starts with no page and is disposed as soon as the
                // next page is known.
                using (RespondentQuestionSequence respentSequence = new RespondentQuestionSequence(project, RespondentContext.Current.Session, null))
                {
                    nextPage = project.QuestionnaireFlow.RecalculateRespondentQuestionsFlow(question, respentSequence, IsNextPageDisplayedOnResume(respondent, question), isStartOrResumeQuestion);
                }

                if (nextPage != null && nextPage.Questions.FirstOrDefault() != null)
                {
                    currentVariable = nextPage.Questions.First().Question.Name;
                }
            }
            else
            {
                using (var questionSequence = new RespondentQuestionSequence(project, RespondentContext.Current.Session, RespondentContext.Current.CurrentPage))
                {
                    while (questionSequence.MoveNext())
                    {
                        if (questionSequence.Current is SequenceEnd)
                        {
                            break;
                        }

                        if (questionSequence.Current is SequenceQuestion)
                        {
                            currentVariable = ((SequenceQuestion)questionSequence.Current).Name;
                            break;
                        }
                    }
                }
            }

            return currentVariable;
        }

        /// <summary>
        /// The next page is not shown after the given question when it is the start question, when
        /// the respondent is resumed at a configured resume page, or when a navigate-to block is
        /// pending; in those cases the given question itself is where the respondent lands.
        /// </summary>
        private Boolean IsNextPageDisplayedOnResume(ISurveyRespondent respondent, SequenceQuestion question)
        {
            bool isNavigateToSet = RespondentContext.Current.Session.NavigateToBlockWithQuestionId.HasValue;
            return !(question is SequenceStartQuestion || IsRespondentResumedAtResumePage(respondent) || isNavigateToSet);
        }

        /// <summary>
        /// True for a completed respondent when a completed-resume question is configured, or for a
        /// returning, not completed respondent when a not-completed-resume question is configured;
        /// a setting of 0 means none is configured.
        /// </summary>
        public Boolean IsRespondentResumedAtResumePage(IRespondent respondent)
        {
            return (respondent.IsCompleted && project.Settings.ResumeQuestionCompletedId != 0) || (!respondent.IsCompleted && !respondent.IsNew && project.Settings.ResumeQuestionNotCompletedId != 0);
        }

        /// <summary>
        /// Compares the page's question ids with the project's start question id.
        /// </summary>
        public Boolean IsRespondentAtStartPage(RespondentPage page)
        {
            return page.QuestionIds.Contains(project.Settings.StartQuestionId);
        }

        /// <summary>
        /// Picks the landing question in this order: a resume question for a returning respondent,
        /// then the start question when no navigate-to block is pending, then the navigate-to block
        /// question which overrides both, and finally the last completed question.
        /// </summary>
        private SequenceQuestion GetStartingQuestion(ISurveyRespondent respondent, out Boolean isStartOrResumeQuestion)
        {
            SequenceQuestion question = null;
            isStartOrResumeQuestion = false;

            if (!respondent.IsNew)
            {
                // A completed-resume question does not set isStartOrResumeQuestion, unlike the
                // not-completed resume and the start question.
                if (respondent.IsCompleted && project.Settings.ResumeQuestionCompletedId != 0)
                {
                    question = project.QuestionnaireFlow.QuestionnaireSequence.GetSequenceQuestion(project.Settings.ResumeQuestionCompletedId);
                }
                else if (!respondent.IsCompleted && project.Settings.ResumeQuestionNotCompletedId != 0)
                {
                    question = project.QuestionnaireFlow.QuestionnaireSequence.GetSequenceQuestion(project.Settings.ResumeQuestionNotCompletedId);
                    // For example a returning, not completed respondent with a not-completed
                    // resume id of 12 that exists gets question 12 and the flag set to true.
                    isStartOrResumeQuestion = (question != null);
                }
            }

            if (question == null && project.Settings.StartQuestionId > 0 && !RespondentContext.Current.Session.NavigateToBlockWithQuestionId.HasValue)
            {
                question = project.QuestionnaireFlow.QuestionnaireSequence.GetSequenceQuestion(project.Settings.StartQuestionId);
                isStartOrResumeQuestion = (question != null);
            }

            // A pending navigate-to id replaces any question chosen above but leaves
            // isStartOrResumeQuestion as already set.
            if (RespondentContext.Current.Session.NavigateToBlockWithQuestionId.HasValue)
            {
                question = project.QuestionnaireFlow.QuestionnaireSequence.GetSequenceQuestion(RespondentContext.Current.Session.NavigateToBlockWithQuestionId.Value);
            }

            if (question == null)
            {
                question = GetLastCompletedQuestion(respondent);
            }

            return question;
        }

        /// <summary>
        /// Id 0 means no progress and returns null without a lookup.
        /// </summary>
        private SequenceQuestion GetLastCompletedQuestion(ISurveyRespondent respondent)
        {
            if (respondent.LastCompletedQuestion == 0)
            {
                return null;
            }

            return project.QuestionnaireFlow.QuestionnaireSequence.GetSequenceQuestion(respondent.LastCompletedQuestion);
        }

        /// <summary>
        /// For each answer, system answers first update respondent properties, then the answer is
        /// stored and mirrored to the panel; afterwards skipped questions on the page are cleared,
        /// quotas are recomputed for the distinct variable names, and answers are optionally
        /// tracked for the client side.
        /// </summary>
        public void UpdateRespondentAnswers(PageDefinition currentPage, IEnumerable<Answer> answers, Boolean updateQuotas = true, Boolean trackAnswerForClientSide = false)
        {
            Logger.Trace("Saving answers for current variables.");

            var respondent = RespondentContext.Current.Session.Respondent;

            foreach (Answer answer in answers)
            {
                if (answer is SystemAnswer)
                {
                    SetSystemAnswer(answer);
                }

                DataManager.SetAnswer(respondent, answer);

                project.Panel.UpdatePanelistAttribute(respondent, answer);
            }
            // Runs after the new answers are stored, so an answer just saved for a question that
            // is skipped on this page is cleared again.
            this.ClearAnsweredSkippedQuestions(currentPage, respondent);

            if (updateQuotas)
            {
                // Duplicate variable names are removed so each stratum variable is updated once.
                UpdateRespondentStrata(answers.Select(a => a.VariableName).Distinct());
            }

            if (trackAnswerForClientSide)
            {
                foreach (Answer answer in answers)
                {
                    RespondentContext.Current.ClientSideTrackedAnswers.AddOrUpdate(answer);
                }
            }
        }

        /// <summary>
        /// A lighter variant: it stores answers and applies system answers but does not update the
        /// panel, clear skipped questions, recompute quotas or track client-side answers.
        /// </summary>
        public void UpdateRespondentAnswers(IEnumerable<Answer> answers)
        {
            Logger.Trace("Saving answers for current variables.");

            var respondent = RespondentContext.Current.Session.Respondent;

            foreach (Answer answer in answers)
            {
                if (answer is SystemAnswer)
                {
                    SetSystemAnswer(answer);
                }

                DataManager.SetAnswer(respondent, answer);
            }

        }

        /// <summary>
        /// With no page nothing is cleared; for each skipped question, every non-URL variable that
        /// has a non-empty stored answer in the page's matrix is overwritten with a new answer
        /// built from its id, name and matrix.
        /// </summary>
        private void ClearAnsweredSkippedQuestions(PageDefinition currentPage, ISurveyRespondent respondent)
        {
            if (currentPage != null)
            {
                foreach (var skippedQuestion in currentPage.Questions.Where(q => q.IsSkipped))
                {
                    foreach (var variable in skippedQuestion.DataQuestion.Variables.Where(variable => variable.VariableTypeEnum != VariableType.URL))
                    {
                        var answer = DataManager.DataProvider.GetAnswer(variable.Name, currentPage.Matrix);
                        if (answer != null && !answer.IsEmpty)
                        {
                            DataManager.SetAnswer(respondent, new Answer(variable.Id, variable.Name, currentPage.Matrix, false));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns false only when a stored answer exists and is empty; a variable with no stored
        /// answer at all does not make it false, and an empty variable list returns true.
        /// </summary>
        public Boolean AllVariablesHaveAnswer(PageDefinition currentPage, IEnumerable<IVariable> variables)
        {
            foreach (var variable in variables)
            {
                var answer = DataManager.DataProvider.GetAnswer(variable.Name, currentPage.Matrix);
                if (answer != null && answer.IsEmpty)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// The |= operator keeps calling UpdateStrata for every variable even after one returns
        /// true, so all strata are refreshed before a single out-of-quota check.
        /// </summary>
        public void UpdateRespondentStrata(IEnumerable<string> variableNames)
        {
            var anyStrataUpdated = false;

            foreach (var variableName in variableNames)
            {
                anyStrataUpdated |= this.project.QuestionnaireQuota.UpdateStrata(variableName);
            }

            if (anyStrataUpdated)
            {
                ExecuteSurveyForOutOfQuota(RespondentContext.Current.Session.Respondent);
            }
        }

        /// <summary>
        /// Silently ignores non-system answers and system answers without a first mention; types
        /// not listed in the switch change nothing.
        /// </summary>
        public void SetSystemAnswer(Answer _answer)
        {
            SystemAnswer systemAnswer = _answer as SystemAnswer;

            if (systemAnswer == null)
            {
                return;
            }

            Mention mention = systemAnswer.GetFirstMention();

            if (mention == null)
            {
                return;
            }

            string answerValue = mention.Value;

            switch (systemAnswer.Type)
            {
                // Language
                case SystemAnswerType.Language:

                    // Language values are lowercased, matching the lowercase codes chosen in
                    // CreateRespondentHistoric.
                    RespondentContext.Current.Session.Respondent.Language = answerValue.ToLowerInvariant();

                    break;

                case SystemAnswerType.TimeZone:

                    RespondentContext.Current.Session.Respondent.TimeZone = answerValue;

                    break;

                // Email
                case SystemAnswerType.Email:

                    RespondentContext.Current.Session.Respondent.SetEmailValue(answerValue);
                    break;

                // Phone
                case SystemAnswerType.Phone:

                    RespondentContext.Current.Session.Respondent.SetPhoneValue(answerValue);
                    break;

                // Appointment
                case SystemAnswerType.Appointment:

                    // Assumes every Appointment system answer is a DateSystemAnswer; a value that
                    // does not parse uses DateTime.MinValue as the fallback passed to
                    // TryParseDate.
                    var appoitmentAnswer = (DateSystemAnswer)systemAnswer;
                    var appointment = DateTimeAnswerConverter.TryParseDate(answerValue, appoitmentAnswer.DateType, appoitmentAnswer.DateFormat, appoitmentAnswer.TimeFormat, DateTime.MinValue);

                    RespondentContext.Current.Session.Respondent.SetAppointmentValue(appointment);
                    break;
            }
        }

        public virtual void UpdateLanguage(IRespondent respondent, string language)
        {
            respondent.Language = language;
        }

        /// <summary>
        /// A completed respondent keeps its code once the session respondent holds a license
        /// ticket; otherwise the code is set and, in Survey mode, licensing is re-evaluated.
        /// </summary>
        public virtual void UpdateRespondentDispositionCode(IRespondent respondent, DispositionCode dispositionCode)
        {
            if (!(respondent.DispositionCode == DispositionCode.Completed && RespondentContext.Current.Session.Respondent.HasLicenseTicket))
            {
                respondent.SetDispositionCode(dispositionCode);

                if (RespondentContext.Current.ProjectMode == ProjectMode.Survey)
                {
                    AcquireSurveyLicense(respondent as ISurveyRespondent);
                }
            }
        }

        /// <summary>
        /// Sets the disposition, which can consume a license, before asking the survey context to
        /// exit with the same code.
        /// </summary>
        public void TranferToExitSurvey(DispositionCode dispositionCode)
        {
            var respondent = RespondentContext.Current.Session.Respondent;

            UpdateRespondentDispositionCode(respondent, dispositionCode);
            RespondentContext.Current.SurveyContext.ExitSurvey(dispositionCode);
        }

        /// <summary>
        /// A DoNothing setting keeps the respondent in the survey even when quotas are met or
        /// closed.
        /// </summary>
        private void ExecuteSurveyForOutOfQuota(IRespondent respondent)
        {
            if (project.Settings.QuotaMetOrCloseAction != QuotaMetOrCloseActions.DoNothing)
            {
                Logger.Trace("Quota full, ending survey for respondent (ID:{0})", RespondentContext.Current.Session.RespondentId);

                this.TranferToExitSurvey(DispositionCode.OutOfQuota);
            }
        }

        /// <summary>
        /// Only non-skipped questions on the page are recorded as displayed, keyed by the page's
        /// matrix.
        /// </summary>
        public void UpdateDisplayedQuestions(PageDefinition page)
        {
            var questions = page.Questions
                                .Where(q => !q.IsSkipped)
                                .Select(q => q.Question.Id);
            DataManager.UpdateRespondentDisplayedQuestions(RespondentContext.Current.Session.Respondent, page.Matrix, questions.ToList());
        }

        /// <summary>
        /// A null or empty list is skipped, so no empty update is sent to the data manager.
        /// </summary>
        public void UpdateDisplayedVariables(PageDefinition page, List<string> variableNames)
        {
            if (variableNames != null && variableNames.Any())
            {
                DataManager.UpdateRespondentDisplayedVariables(RespondentContext.Current.Session.Respondent, page.Matrix, variableNames);
            }
        }

        /// <summary>
        /// Uses the same non-skipped filter as UpdateDisplayedQuestions but records the ids as
        /// traversed.
        /// </summary>
        public void UpdateTraversedQuestions(PageDefinition page)
        {
            var questions = page.Questions
                                .Where(q => !q.IsSkipped)
                                .Select(q => q.Question.Id);
            DataManager.UpdateRespondentTraversedQuestions(RespondentContext.Current.Session.Respondent, page.Matrix, questions.ToList());
        }

        public IEnumerable<DisplayedQuestion> GetDisplayedQuestions()
        {
            return this.DataManager.GetRespondentDisplayedQuestions(RespondentContext.Current.Session.Respondent).Select(q => new DisplayedQuestion(q.QuestionId, q.Matrix));
        }

        public IEnumerable<DisplayedVariable> GetDisplayedVariables()
        {
            return this.DataManager.GetRespondentDisplayedVariables(RespondentContext.Current.Session.Respondent).Select(v => new DisplayedVariable(v.VariableName, v.Matrix));
        }

        /// <summary>
        /// Consumes a license at most once per respondent, when it has no ticket and is either
        /// completed or has reached the answered-variable threshold; a completion with completed
        /// status records the DispositionCodeCompleted reason, otherwise MinimumAnswered.
        /// </summary>
        public void AcquireSurveyLicense(ISurveyRespondent respondent)
        {
            if (RespondentContext.Current.ProjectMode == ProjectMode.Survey)
            {
                Boolean isRespondentCompleted = (respondent.DispositionCode == DispositionCode.Completed);
                SurveyLicenseCompletedReason logReason = isRespondentCompleted ? SurveyLicenseCompletedReason.DispositionCodeCompleted : SurveyLicenseCompletedReason.MinimumAnswered;


                IEnumerable<DisplayedQuestion> displayedQuestions = GetDisplayedQuestions();
                // ValidateMinimumAnswers is only evaluated when the respondent is not already
                // completed, because of short-circuiting.
                if (!respondent.HasLicenseTicket && (isRespondentCompleted || ValidateMinimumAnswers(displayedQuestions)))
                {
                    DecrementResponsesLicenseAndAddCompletedCaseLog(respondent.Id, logReason);
                    respondent.HasLicenseTicket = true;
                    // Recording AccessCount ties the ticket to the current visit, which the second
                    // branch compares against.
                    respondent.LicenseAcquiredSession = respondent.AccessCount;

                    if (!respondent.IsNew)
                    {
                        // A returning respondent that acquires a ticket is flagged so a later
                        // completion in the same visit still updates the case log.
                        respondent.RetakesSurveyWithoutLicenseTicket = true;
                    }
                }
                else if (respondent.HasLicenseTicket && isRespondentCompleted && (respondent.LicenseAcquiredSession == respondent.AccessCount) && (respondent.IsNew || respondent.RetakesSurveyWithoutLicenseTicket))
                {
                    project.LicenseFacade.UpdateCompletedCaseLog(project.Settings.Id, respondent.Id, LicenseCounterType.Responses, logReason);
                }
            }
        }

        /// <summary>
        /// Loads every stored answer for the session respondent once, then walks displayed
        /// questions, skipping ones no longer in the questionnaire and excluded types; for example
        /// 3 answered variables on one question and 2 on the next return true at the fifth.
        /// </summary>
        private Boolean ValidateMinimumAnswers(IEnumerable<DisplayedQuestion> displayedQuestions)
        {
            var answeredQuestions = 0;

            var questionDataProvider = project.GetQuestionnaireDataProvider();
            List<Answer> answers = DataManager.GetAnswers(RespondentContext.Current.Session.RespondentId, false).SelectMany(a => a.Value.Values).ToList();

            foreach (DisplayedQuestion displayedQuestion in displayedQuestions)
            {
                IQuestion question;
                try
                {
                    question = questionDataProvider.GetQuestion(displayedQuestion.Id);
                }
                catch (ItemNotFoundException)
                {
                    continue;
                }
                {
                    if (!IsQuestionExcludedForMinAnswersCompletion(question))
                    {
                        foreach (IVariable variable in question.Variables.Where(v => v.VariableType != (int)VariableType.URL && !v.IsSecuredTemporaryVariable).ToList())
                        {
                            // A variable counts only when an answer exists for the same name in
                            // the same matrix the question was displayed in.
                            Answer answer = answers.FirstOrDefault(a => variable.Name == a.VariableName && a.Matrix == displayedQuestion.Matrix);
                            if (answer != null)
                            {
                                answeredQuestions++;
                            }
                            if (answeredQuestions >= MinAnsweredQuestionsForLicense)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        private bool IsQuestionExcludedForMinAnswersCompletion(IQuestion question)
        {
            return this.minAnsweredExcludedTypes.Contains(question.Type.Name);
        }

        /// <summary>
        /// Decrements the response counter, then reads the license id and logs the completed case;
        /// any exception is logged and swallowed, and the caller still marks the ticket as
        /// acquired.
        /// </summary>
        private void DecrementResponsesLicenseAndAddCompletedCaseLog(int respondentId, SurveyLicenseCompletedReason reason)
        {
            try
            {
                Logger.Info($"Decrement License DecrementResponsesLicenseAndAddCompletedCaseLog, RespondentId {respondentId}, Reason: {reason}");
                project.LicenseFacade.Decrement(LicenseCounterType.Responses);
                int licenseId = project.LicenseFacade.GetLicenseId(LicenseCounterType.Responses);
                project.LicenseFacade.AddCompletedCaseLog(project.Settings.Id, respondentId, LicenseCounterType.Responses, reason, licenseId);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Only sessions with a positive respondent id are closed: online counters drop, the
        /// respondent is marked offline, panelist history is updated and the session returns to
        /// NotInitialized.
        /// </summary>
        public void CloseRespondentSession(IRespondentSession session)
        {
            if (session.RespondentId > 0)
            {
                project.QuestionnaireQuota.DecrementOnlineCounters();

                // Uses the context's session respondent for the online flag, while the panel
                // update below uses the passed session's respondent.
                UpdateRespondentOnlineStatus(RespondentContext.Current.Session.Respondent, false);

                // update panelist last access
                project.Panel.UpdatePanelistHistory(session.Respondent);

                session.State = RespondentSessionState.NotInitialized;
            }
        }

        /// <summary>
        /// Persists the respondent object held by the given session.
        /// </summary>
        public void UpdateRespondent(IRespondentSession _session)
        {
            DataManager.UpdateRespondent(_session.Respondent);
        }

        /// <summary>
        /// Only an in-memory data manager supports resetting; with any other manager this does
        /// nothing.
        /// </summary>
        public void ResetAnswers()
        {
            if (DataManager is InMemoryRespondentDataManager dataBroker)
            {
                dataBroker.ResetAnswers(RespondentContext.Current.Session.RespondentId);
            }
        }

        /// <summary>
        /// Each modified block matrix is written and then marked unmodified, so a later call only
        /// writes blocks changed since.
        /// </summary>
        public void UpdateModifiedBlocks(IRespondentSession _session)
        {
            foreach (var matrix in _session.GetModifiedBlockMatrix())
            {
                DataManager.SetBlockMatrix(_session.Respondent.Id, matrix, _session.GetBlockMatrix(matrix));
                _session.SetBlockMatrixAsUnmodified(matrix);
            }
        }

        /// <summary>
        /// Stores the page on the context and records the name of the last question on the page as
        /// the last displayed one; a page with no questions leaves the history unchanged.
        /// </summary>
        public void UpdateRespondentCurrentPage(PageDefinition page)
        {
            RespondentContext.Current.SessionInfoProviderCurrentPageDefinition = page;

            var lastPage = page.Questions.LastOrDefault();
            if (lastPage != null)
            {
                RespondentContext.Current.Session.Respondent.Historic.LastDisplayedQuestionName = lastPage.Question.Name;
            }
        }

        public void UpdateRespondentGeoLoc(Decimal longitude, Decimal latitude)
        {
            DataManager.UpdateRespondentGeoLoc(RespondentContext.Current.Session.Respondent.Id, longitude, latitude);
        }

        /// <summary>
        /// Writes the panelist id for the session respondent straight to the data manager without
        /// changing the in-memory respondent.
        /// </summary>
        public void LinkToPanelist(int panelistId)
        {
            DataManager.UpdateRespondentPanelistId(RespondentContext.Current.Session.Respondent.Id, panelistId);
        }

        /// <summary>
        /// The project must be on the context before SAML authentication runs.
        /// </summary>
        public void AuthenticateSAMLRespondent()
        {
            RespondentContext.Current.Project = project;
            RespondentContext.Current.SurveyContext.SAMLAuthenticate();
        }

        /// <summary>
        /// Positions are computed from the current page and its questions, then saved for the
        /// session respondent.
        /// </summary>
        public void SaveRespondentQuestionsDisplayOrder(PageDefinition currentPage, IEnumerable<IControlDataProvider> currentPageQuestions)
        {
            var questionsPosCalculator = new QuestionDisplayOrderCalculator(project, DataManager, RespondentContext.Current.Session, currentPage, currentPageQuestions);
            DataManager.UpdateRespondentQuestionsDisplayOrder(RespondentContext.Current.Session.Respondent.Id, questionsPosCalculator.CalcutatePositions());
        }

        /// <summary>
        /// Only FileUpload questions are handled; per variable, an empty answer deletes the stored
        /// file, a non-empty one saves it, and a variable with no answer is left untouched.
        /// </summary>
        public void SaveRespondentFiles(IEnumerable<IControlDataProvider> providers, IEnumerable<Answer> answers)
        {
            foreach (IControlDataProvider dataProvider in providers.Where(p => p.GetQuestionType().Name == "FileUpload"))
            {
                foreach (var variable in dataProvider.GetVariables(false))
                {
                    var answer = answers.FirstOrDefault(x => x.VariableId == variable.Id);
                    if (answer != null)
                    {
                        if (answer.IsEmpty)
                        {
                            dataProvider.DeleteRespondentFile(variable);
                        }
                        else
                        {
                            dataProvider.SaveRespondentFile(variable);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
