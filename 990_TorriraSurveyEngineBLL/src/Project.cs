/*
 * Builds a survey's runtime objects from its stored questionnaire version and moves one respondent
 * at a time through that survey. The constructor loads the version, then creates the facades for
 * settings, respondents, flow, quotas, logic, themes, messages and panel, passing itself to most
 * of them. Navigate, ProcessRespondent and the completion methods read the active respondent from
 * RespondentContext.Current, so a respondent session must exist there before they run.
 * ValidateSurveyAccess runs the entry checks for a session and either throws, returns a login
 * redirect, or returns null to admit it.
 */
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Enums.Client;
using Evsano.API.Exceptions.SurveyEngine;
using Evsano.API.Interfaces.Factories;
using Evsano.API.Panel;
using Evsano.API.SAT;
using Evsano.API.Settings;
using Evsano.API.SurveyEngine;
using Evsano.API.Themes;
using Evsano.Data.DataService;
using Evsano.Data.Facades.Licensing;
using Evsano.Data.Licensing;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Torrira.Diagnostic;
using Torrira.SurveyEngine.BLL.Caching;
using Torrira.SurveyEngine.BLL.ClientManagement;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.BLL.DataCollectionProjectFacade;
using Torrira.SurveyEngine.BLL.Profiling;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic;
using Torrira.SurveyEngine.DAL;
using Torrira.SurveyEngine.DAL.Panel;

namespace Torrira.SurveyEngine.BLL
{
	public class Project : IProject, IProjectBase
	{
		/// <summary>
		/// Fallback used by DetermineRespondentLanguage when neither the respondent nor the survey
		/// settings give a language.
		/// </summary>
		public const string DEFAULT_LANGUAGE = "en";
		private readonly ILicenseFacadeFactory licenseFacadeFactory;

		private IProjectInfoSource ProjectDataSource { get; set; }
		private IQuotaDataManager QuotaDataManager { get; set; }
		private IQuestionnaireDataProvider QuestionnaireDataProvider { get; set; }

		public virtual ISurveyProjectSettings BaseSettings => Settings;
		public virtual ISurveySettingsAndOptions Settings { get; private set; }
		public virtual IEnumerable<string> Languages { get; private set; }
		public virtual IQuestionnaireQuota QuestionnaireQuota { get; private set; }
		public virtual IQuestionnaireFlow QuestionnaireFlow { get; private set; }
		public virtual IQuestionnaireLogic QuestionnaireLogic { get; private set; }
		/// <summary>
		/// Calls the factory on every read, so each use of LicenseFacade in this class works on a
		/// newly created facade.
		/// </summary>
		public virtual ILicenseFacade LicenseFacade => licenseFacadeFactory.Create();
		public virtual ILogicProvider LogicProvider { get; private set; }
		public virtual IAssignCases CaseAssignmentManager { get; private set; }
		public virtual RespondentFacade Respondents { get; private set; }
		public virtual PanelFacade Panel { get; private set; }

		public virtual ThemeManager ThemeManager { get; private set; }
		public SurveyMessageFacade Messages { get; private set; }
		public virtual SurveyProfiling Profiling { get; private set; }
		public virtual Client Client { get; private set; }
		public ProjectDataCache Cache { get; private set; }
		public bool UseS2 { get; private set; }

		/// <summary>
		/// Lets only one thread at a time run the response-license decrement in
		/// MarkSurveyAsCompleted for this instance.
		/// </summary>
		private readonly object sync = new object();
		public Project(
			Client client,
			IUnitOfWork unitOfWork,
			IRespondentDataManager respondentDataManager,
			IProjectInfoSource projectDataSource,
			IQuotaDataManager dataManager,
			ILicenseFacadeFactory licenseFacadeFactory,
			ISurveyProjectSettings settings,
			ISurveyDataSource surveyDataSource,
			IPanelManager panelManager,
			ICompiledQuestionnaireCache compiledQuestionnaire
			)
		{
			Logger.Debug("Initializing project (ID:{0})", settings.Id);
			// Runs first so a missing questionnaire throws QuestionnaireNotFoundException before
			// any member is set.
			var questionnaireVersion = GetQuestionnaireVersion(settings, unitOfWork);

			Profiling = new SurveyProfiling();
			Client = client;
			Cache = new ProjectDataCache();
			ProjectDataSource = projectDataSource;
			QuotaDataManager = dataManager;
			this.licenseFacadeFactory = licenseFacadeFactory;
			Settings = new SurveyOptionsFacade(this, settings, questionnaireVersion.SurveyOption, projectDataSource);
			// A deferred Select, so the version's language list is read again on each enumeration.
			Languages = questionnaireVersion.Languages.Select(l => l.Language);
			UseS2 = questionnaireVersion.Questionnaire.UseS2;


			Respondents = new RespondentFacade(
				project: this,
				respondentDataManager: respondentDataManager);
			QuestionnaireDataProvider = new QuestionnaireDataProvider(unitOfWork, this);

			LogicProvider = new SkipLogicFactory(QuestionnaireDataProvider);

			CaseAssignmentManager = new CaseAssignmentManager(client.Id, settings.Id);

			QuestionnaireQuota = new QuestionnaireQuota(QuotaDataManager, this);
			QuestionnaireFlow = new QuestionnaireFlow(
				project: this,
				unitOfWork: unitOfWork,
				questionnaire: questionnaireVersion,
				compiledQuestionnaire: compiledQuestionnaire
			);
			QuestionnaireLogic = new QuestionnaireLogic(this);

			// The theme id comes from the loaded questionnaire version, and UseS2 is passed on as
			// read from it.
			ThemeManager = new ThemeManager(QuestionnaireDataProvider.GetTheme(questionnaireVersion.Theme.Id), questionnaireVersion.Questionnaire.UseS2);

			// Needs QuestionnaireDataProvider, so it must stay after that provider is created.
			QuestionnaireQuota.ParseStrataExpressions(QuestionnaireDataProvider);

			Messages = new SurveyMessageFacade(this, surveyDataSource);
			// Reads AutoSynchronizePanelData from Settings, which must already be assigned.
			Panel = new PanelFacade(this, panelManager, Settings.AutoSynchronizePanelData);

			Logger.Debug("Project Initialized (ClientId:{0} SurveyId:{1})", Settings.ClientId, Settings.Id);
		}

		/// <summary>
		/// Looks the version up by the survey id in settings and throws rather than returning null.
		/// </summary>
		private IQuestionnaireVersion GetQuestionnaireVersion(ISurveyProjectSettings settings, IUnitOfWork unitOfWork)
		{
			var questionnaireVersion = unitOfWork.QuestionnaireVersions.FindById(settings.Id);
			if (questionnaireVersion == null) throw new QuestionnaireNotFoundException(settings.ClientId, settings.Id);
			return questionnaireVersion;
		}

		public PageDefinition Navigate(RespondentNavigationAction action, int shortcutId = 0)
		{
			// Sets the thread culture before the flow builds the page, so culture-dependent output
			// uses the respondent's language.
			DetermineRespondentLanguage();
			PageDefinition pageDefinition;
			switch (action)
			{
				case RespondentNavigationAction.Forward:
					pageDefinition = QuestionnaireFlow.GoToNextPage();
					UpdateRespondentDisposition(pageDefinition);
					if (!pageDefinition.IsLastPage)
					{
						// A license is acquired on each forward move unless the page reached is
						// the last one.
						Respondents.AcquireSurveyLicense(RespondentContext.Current.Session.Respondent);
					}
					break;

				case RespondentNavigationAction.Backward:
					pageDefinition = QuestionnaireFlow.GoToPreviousPage();
					break;

				case RespondentNavigationAction.Shortcut:
					pageDefinition = QuestionnaireFlow.GoToShortcutPage(shortcutId);
					break;

				default:
					pageDefinition = QuestionnaireFlow.GetCurrentPage();
					break;
			}

			// A null page gets no language, and nothing is added to DisplayedPages; note the
			// context's CurrentPage is added, not pageDefinition.
			if (pageDefinition != null)
			{
				pageDefinition.Language = DetermineRespondentLanguage();
				RespondentContext.Current.Session.DisplayedPages.AddPage(RespondentContext.Current.CurrentPage);
			}

			return pageDefinition;
		}

		/// <summary>
		/// Precedence is respondent language, then survey language, then "en"; for example an empty
		/// respondent language with a survey language of "fr" gives "fr".
		/// </summary>
		private string DetermineRespondentLanguage()
		{
			var language = DEFAULT_LANGUAGE;

			if (!string.IsNullOrEmpty(RespondentContext.Current.Session.Respondent.Language))
				language = RespondentContext.Current.Session.Respondent.Language;
			else if (!string.IsNullOrEmpty(Settings.Language))
				language = Settings.Language;

			SetCurrentThreadLanguage(language);
			return language;
		}

		private void SetCurrentThreadLanguage(string language)
		{
			// only override thread language if the requested one is different than the current thread language
			if (Thread.CurrentThread.CurrentUICulture.Name != language)
			{
				try
				{
					Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture(language);
					Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo(language);
				}
				catch (CultureNotFoundException)
				{
				}
			}
		}

		/// <summary>
		/// Answers are saved first; volatile pages skip the last-question and modified-block
		/// updates, and updateQuotas false also skips the completion check.
		/// </summary>
		public void ProcessRespondent(PageDefinition currentPage, IEnumerable<Answer> answers, IEnumerable<IControlDataProvider> questionProviders, bool updateQuotas = true)
		{
			Respondents.UpdateRespondentAnswers(currentPage, answers, updateQuotas);

			if (currentPage != null && !currentPage.IsVolatilePage)
			{
				UpdateLastCompletedQuestion(currentPage);

				Respondents.UpdateModifiedBlocks(RespondentContext.Current.Session);
			}
			if (updateQuotas)
			{
				// Lazy projection; it is enumerated inside the Intersect in
				// UpdateRespondentDisposition, so answers is walked a second time there.
				var answerdIds = answers.Select(x => x.VariableId);
				UpdateRespondentDisposition(currentPage, answerdIds);
			}

			if (Settings.SaveRespondentQuestionsDisplayOrder)
				Respondents.SaveRespondentQuestionsDisplayOrder(currentPage, questionProviders);
		}

		private void UpdateLastCompletedQuestion(PageDefinition currentPage)
		{
			// A page with no questions leaves the respondent's last-completed fields unchanged.
			var last = currentPage.Questions.LastOrDefault();
			if (last != null)
			{
				var r = RespondentContext.Current.Session.Respondent;
				r.LastCompletedQuestion = last.Question.Id;
				r.LastCompletedQuestionName = last.Question.Name;
				// The historic value is the name from the questionnaire sequence, looked up by the
				// same question id.
				r.Historic.LastCompletedQuestion = QuestionnaireFlow.QuestionnaireSequence.GetSequenceQuestion(last.Question.Id).Name;
			}
		}

		/// <summary>
		/// Completes the respondent only if not already Completed and some completion question on
		/// the page has a variable among the answered ids. With answeredVariableIds null, as when
		/// called from Navigate, the ?. gives null, null == true is false, and nothing is marked.
		/// </summary>
		private void UpdateRespondentDisposition(PageDefinition currentPage, IEnumerable<int> answeredVariableIds = null)
		{
			if (currentPage != null
				&& RespondentContext.Current.Session.Respondent.DispositionCode != DispositionCode.Completed
				&& currentPage.Questions.Any(qId => qId.Question.IsCompletion && answeredVariableIds?.Intersect(qId.DataQuestion.Variables.Select(v => v.Id)).Any() == true))
			{
				MarkRespondentAsCompleted();
			}
		}

		public void MarkRespondentAsCompleted()
		{
			var respondent = RespondentContext.Current.Session.Respondent;

			// Runs again for an already completed respondent that has no license ticket.
			if (respondent.DispositionCode != DispositionCode.Completed || !respondent.HasLicenseTicket)
			{
				Logger.Trace("Completion question answered. Launching quota calculation for respondent (ID:{0})", RespondentContext.Current.Session.RespondentId);
				// Sets the code, persists only the disposition, and only then recalculates quotas.
				Respondents.UpdateRespondentDispositionCode(respondent, DispositionCode.Completed);
				Respondents.DataManager.UpdateRespondentDispositionOnly(respondent);
				QuestionnaireQuota.CalculateQuotas();

				Respondents.UpdateInvitation(respondent, RespondentContext.Current.Session.InvitationId, EmailInvitationStatus.Completed, SMSMessageStatus.Completed);

				if (respondent is IPanelist)
				{
					if (RespondentContext.Current.Project.Settings.Points != null)
					{
						// Panelists are credited only when the survey defines Points; the
						// description string is passed with its ## markers as built.
						Panel.GivePanelistReward((IPanelist)respondent, respondent.Id, RespondentContext.Current.Project.Settings.Points.Value, PointsSource.SurveyCompletion, RespondentContext.Current.Project.BaseSettings.Id, PointsOperation.Credit, "##PanelistPoints_SurveyCompletion:" + Settings.Name + "##");
					}
				}
			}
		}

		public void MarkSurveyAsCompleted()
		{
			// UpdateProjectCompletedFlag is called only when the survey is not yet completed;
			// quota state is checked only when that first part is false.
			if ((!Settings.IsCompleted && ProjectDataSource.UpdateProjectCompletedFlag()) ||
				QuestionnaireQuota.AreQuotasMetOrClosed(RespondentContext.Current.Session.Strata))
			{
				lock (sync)
				{
					try
					{
						// Falls back to 0 for logging when there is no session.
						var clientId = RespondentContext.Current.Session?.ClientId ?? 0;
						var respondentId = RespondentContext.Current.Session?.RespondentId ?? 0;
						Logger.Info($"Decrement License MarkSurveyAsCompleted, CounterType {LicenseCounterType.Responses}, SessionClientId {clientId}, SessionRespondentId {respondentId}");
						LicenseFacade.Decrement(LicenseCounterType.Responses);
					}
					catch (Exception exception)
					{
						Logger.Error(exception);
					}
				}
			}
		}

		public IQuestionnaireDataProvider GetQuestionnaireDataProvider() => QuestionnaireDataProvider;

		public void QuitSurvey()
		{
			// Quitting records the respondent as Partial before leaving the survey context.
			Respondents.UpdateRespondentDispositionCode(
				respondent: RespondentContext.Current.Session.Respondent,
				dispositionCode: DispositionCode.Partial);

			RespondentContext.Current.SurveyContext.ExitSurvey();
		}

		/// <summary>
		/// Checks run in order: project state, date window, license counters, client session limit,
		/// password, invitation-only access, per-survey session limit. Failures throw
		/// InvalidSurveyAccessException or MaxAllowedSessionReachedException, and login problems
		/// return the provider's redirect.
		/// </summary>
		public virtual string ValidateSurveyAccess(
			ILoginProvider loginProvider,
			string pin,
			string password,
			string requestSessionCreationUniqueIdentifier,
			bool sessionProjectChanged,
			bool hasRespondentViewStateInfo,
			SurveyToken surveyToken)
		{
			var activeSessionCount = 0;
			// Given a value up front so the finally block can read it even when an earlier check
			// throws.
			var clientSessionLimit = new CounterValue(true);
			try
			{
				Logger.Trace("ValidateSurveyAccess _pin={0} _sessionProjectChanged={1}", pin, sessionProjectChanged);
				Logger.Debug("Validating project access ProjectId:{0}, PIN:{1}, Password:{2}, SessionProjectChanged:{3}", Settings.Id, pin, password != null ? "***" : null, sessionProjectChanged);
				RespondentContext.Current.Session.SurveyId = Settings.Id;

				if (ProjectDataSource.GetProjectState(Settings.Id) != SurveyStatus.Active)
					throw new InvalidSurveyAccessException(InvalidSurveyAccessException.ExceptionReason.ProjectStopped);

				if ((Settings.SurveyStartDate != null && DateTime.UtcNow < Settings.SurveyStartDate) ||
					(Settings.SurveyEndDate != null && Settings.SurveyEndDate < DateTime.UtcNow))
				{
					Logger.Debug("Survey only open from {0} to {1} UTC", Settings.SurveyStartDate, Settings.SurveyEndDate);
					throw new InvalidSurveyAccessException(InvalidSurveyAccessException.ExceptionReason.DateOutOrRange);
				}

				if (!LicenseFacade.Check(LicenseCounterType.ConcurrentRespondents) ||
					!LicenseFacade.Check(LicenseCounterType.SurveyConcurrencyLimit, id: Settings.Id))
				{
					throw new InvalidSurveyAccessException(InvalidSurveyAccessException.ExceptionReason.MaxAllowedConcurentConnectionsReached);
				}

				clientSessionLimit = LicenseFacade.GetMaxValue(LicenseCounterType.ConcurrentRespondents);
				// The +1 counts the session being admitted; with a limit of 10 and 10 active
				// sessions, 11 > 10 logs a remaining value of 10 - 10 = 0 and throws.
				activeSessionCount = SurveyProvider.SessionDataSource.GetActiveSessionCountByClient(Settings.ClientId) + 1;
				if (!clientSessionLimit.IsUnlimited && activeSessionCount > clientSessionLimit.Value)
				{
					LicenseFacade.LogLicenseError(Settings.Id, LicenseCounterType.ConcurrentRespondents, clientSessionLimit.Value - (activeSessionCount - 1), 1);
					throw new InvalidSurveyAccessException(InvalidSurveyAccessException.ExceptionReason.LicenseOverSubscribe);
				}

				// An empty survey password turns the check off; the redirect flag is true only
				// when some password was sent.
				if (!string.IsNullOrEmpty(Settings.SurveyPassword) &&
								Settings.SurveyPassword != password)
				{
					Logger.Debug("Invalid survey password provided");
					return loginProvider.RedirectToLogin(surveyToken, (password != null));
				}

				// SAML surveys and requests carrying respondent view-state info skip the PIN
				// requirement.
				if (!Settings.IsSAMLAuthentication && Settings.SurveyAccessMode == SurveyAccessModes.InvitationOnly &&
					string.IsNullOrWhiteSpace(pin) && !hasRespondentViewStateInfo)
				{
					Logger.Debug("SurveyAccessMode is InvitationOnly and no pin is blank");
					return loginProvider.RedirectToLogin(surveyToken, false);
				}

				var currentActiveSessionCount = SurveyProvider.SessionDataSource.GetActiveSessionCountByModule(Settings.ClientId, Settings.Id);
				// Example: MaxActiveSessions 5 with 5 active and a switched session gives 6 > 5,
				// which throws; a limit of 0 or less disables the check.
				if (sessionProjectChanged) // The session has switch surveys
					currentActiveSessionCount++;

				if (Settings.MaxActiveSessions > 0 && currentActiveSessionCount > Settings.MaxActiveSessions)
					throw new MaxAllowedSessionReachedException(Settings.ClientId, Settings.Id, currentActiveSessionCount, Settings.MaxActiveSessions);

				Profiling.UpdateActivityInformation(currentActiveSessionCount);
			}
			finally
			{
				// Notifications go out whether validation passed, redirected or threw; the
				// client-limit one only when the limit is not unlimited.
				LicenseFacade.SendNotifications(LicenseCounterType.ConcurrentRespondents);
				LicenseFacade.SendNotifications(LicenseCounterType.SurveyConcurrencyLimit, id: Settings.Id);
				if (!clientSessionLimit.IsUnlimited)
				{
					LicenseFacade.SendNotifications(LicenseCounterType.ConcurrentRespondents, clientSessionLimit.Value, activeSessionCount, string.Empty);
				}
			}

			// Null tells the caller that access is granted.
			return null;

		}

		public void DecrementProjectOnlineConnections()
		{
			ProjectDataSource.DecrementProjectOnlineConnections();

		}

		public Dictionary<string, string> GetCustomProperties()
		{
			return ProjectDataSource.GetCustomProperties();
		}

		/// <summary>
		/// Asks the theme for the title in the given language, passing the survey language as a
		/// second argument, and uses the survey name when the result is blank or whitespace.
		/// </summary>
		public string GetSurveyTitle(string language)
		{
			var title = ThemeManager.GetThemeText(ThemeDefaultTextItem.SurveyTitle, language, Settings.Language);
			if (!string.IsNullOrWhiteSpace(title))
				return title;
			return Settings.Name;
		}
	}
}
