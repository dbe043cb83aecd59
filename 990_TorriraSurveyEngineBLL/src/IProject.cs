/*
 * Extends IProjectBase with everything a running survey exposes: its client, a per-project data
 * cache, the flow, logic and quota components, facades for respondents, panel, messages and
 * licensing, settings and languages. The methods cover moving a respondent between pages,
 * processing submitted answers, marking respondent or survey completion, validating access and
 * lowering the online connection count.
 */
using Evsano.API;
using Evsano.API.Enums;
using Evsano.API.SurveyEngine;
using Evsano.API.Themes;
using Evsano.Data.DataService;
using Evsano.Data.Facades.Licensing;
using System.Collections.Generic;
using Torrira.SurveyEngine.BLL.Caching;
using Torrira.SurveyEngine.BLL.ClientManagement;
using Torrira.SurveyEngine.BLL.DataCollectionProjectFacade;
using Torrira.SurveyEngine.BLL.Profiling;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement;

namespace Torrira.SurveyEngine.BLL
{
	public interface IProject : Evsano.API.SurveyEngine.IProjectBase
	{
		Client Client { get; }
		/// <summary>
		/// Each project's ProjectDataCache holds grouped values such as client skip logic.
		/// </summary>
		ProjectDataCache Cache { get; }

		IQuestionnaireFlow QuestionnaireFlow { get; }
		IQuestionnaireLogic QuestionnaireLogic { get; }
		IQuestionnaireQuota QuestionnaireQuota { get; }
		ILicenseFacade LicenseFacade { get; }
		ILogicProvider LogicProvider { get; }
		IAssignCases CaseAssignmentManager { get; }
		ThemeManager ThemeManager { get; }
		RespondentFacade Respondents { get; }
		PanelFacade Panel { get; }
		SurveyProfiling Profiling { get; }
		/// <summary>
		/// The caches in this library build their keys from Settings.ClientId, Id, Version and
		/// Mode, so these must be set before a project is cached.
		/// </summary>
		ISurveySettingsAndOptions Settings { get; }
		SurveyMessageFacade Messages { get; }

		IEnumerable<string> Languages { get; }
		bool UseS2 { get; }

		PageDefinition Navigate(RespondentNavigationAction action, int shortcutId = 0);
		void QuitSurvey();
		/// <summary>
		/// updateQuotas defaults to true unless a caller turns it off.
		/// </summary>
		void ProcessRespondent(PageDefinition currentPage, IEnumerable<Answer> answers, IEnumerable<IControlDataProvider> questionProviders, bool updateQuotas = true);
		void MarkRespondentAsCompleted();
		void MarkSurveyAsCompleted();
		IQuestionnaireDataProvider GetQuestionnaireDataProvider();
		string ValidateSurveyAccess(ILoginProvider loginProvider, string pin, string password, string requestSessionCreationUniqueIdentifier, bool sessionProjectChanged, bool hasRespondentViewStateInfo, SurveyToken surveyToken);
		void DecrementProjectOnlineConnections();
		Dictionary<string, string> GetCustomProperties();
		string GetSurveyTitle(string language);
	}
}
