/*
 * Gives survey engine code one access point to the current respondent's state. A single instance
 * created by Initialize stores values under string keys in two state providers. The context
 * provider holds the session, project, current page and per-flow helpers, and the session provider
 * holds the ProjectMode. The Project getter rebuilds a missing project from the session's client,
 * survey and version through SurveyProvider, stores it, and switches the survey context's engine
 * version to match it.
 */
using System;
using System.Collections.Generic;
using Evsano.API;
using Evsano.API.Enums;
using Evsano.API.SurveyEngine;
using Evsano.Data;
using Torrira.StateManagement;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement;
using Torrira.SurveyEngine.BLL.SessionManagement;
using Torrira.SurveyEngine.DAL;
using Torrira.SurveyEngine.Parser;

namespace Torrira.SurveyEngine.BLL.Context
{
    public class RespondentContext
    {
        private const string RESPONDENTSESSION_KEY = "RespondentSession";
        private const string PROJECT_KEY = "Project";

        private const string PROJECTMODE_KEY = "ProjectMode";
        private const string PARSER_KEY = "Parser";
        private const string URL_ANSWERS_KEY = "URLAnswers";
        private const string CURRENT_PAGEDEFINITION_KEY = "CurrentPageDefinition";
        private const string CURRENT_RESPONDENT_PAGE_KEY = "CurrentRespondentPage";
        private const string INFINITESEQUENCELOOPVALIDATOR = "InfiniteSequenceLoopValidator";
        private const string INVALIDFLOWEXECUTIONOCCURED = "InvalidExecutionFlowOccured";

        /// <summary>
        /// Single shared instance; Current throws until Initialize has run, and IsInitialized lets
        /// callers check first.
        /// </summary>
        private static RespondentContext current;

        /// <summary>
        /// Each thread sees its own value, starting at 0; Client.LoadSurveyIntoCache sets it to the
        /// client id.
        /// </summary>
        [ThreadStatic] public static int ThreadClientId = 0;

        public ISurveyContext SurveyContext { get; }

        public IRespondentDataProvider RespondentDataProvider { get; }

        private IStateProvider contextStateProvider;
        private IStateProvider sessionStateProvider;

        private RespondentContext(ISurveyContext surveyContext, IStateProvider contextStateProvider,
            IStateProvider sessionStateProvider, IRespondentDataProvider respondentDataProvider)
        {
            SurveyContext = surveyContext;
            this.contextStateProvider = contextStateProvider;
            this.sessionStateProvider = sessionStateProvider;
            RespondentDataProvider = respondentDataProvider;
        }

        public static void Initialize(ISurveyContext surveyContext, IStateProvider contextStateProvider,
            IStateProvider sessionStateProvider, IRespondentDataProvider respondentDataProvider)
        {
            current = new RespondentContext(surveyContext, contextStateProvider, sessionStateProvider,
                respondentDataProvider);
        }

        public static RespondentContext Current
        {
            get
            {
                if (current == null)
                {
                    throw new InvalidOperationException("RespondentContext is not initialized");
                }

                return current;
            }
        }

        public static bool IsInitialized
        {
            get
            {
                return current != null;
            }
        }

        public IRespondentSession Session
        {
            get
            {
                return contextStateProvider.GetValue<IRespondentSession>(RESPONDENTSESSION_KEY);
            }
            set
            {
                contextStateProvider.SetValue(RESPONDENTSESSION_KEY, value);
            }
        }

        /// <summary>
        /// When no project is stored but a session with non-zero client and survey ids exists, the
        /// project is fetched through SurveyProvider. Live mode uses GetProject; every other mode
        /// uses GetTestProject keyed by the session creation identifier. A found project is stored
        /// through the setter, and every non-null read also realigns the survey engine version.
        /// </summary>
        public IProject Project
        {
            get
            {
                var project = contextStateProvider.GetValue<IProject>(PROJECT_KEY);
                if (project == null && Session != null)
                {
                    if (ProjectMode == ProjectMode.Live && Session.ClientId != 0 && Session.SurveyId != 0)
                    {
                        project = SurveyProvider.GetProject(Session.ClientId, Session.SurveyId,
                            Session.Version);
                    }

                    else if (Session.ClientId != 0 && Session.SurveyId != 0)
                    {
                        project = SurveyProvider.GetTestProject(Session.ClientId, Session.SurveyId,
                            Session.SessionCreationUniqueIdentifier, Session.Version);
                    }

                    if (project != null)
                    {
                        this.Project = project;
                    }
                }

                if (project != null)
                {
                    ValidateSurveyEngineVersion(project);
                }

                return project;
            }
            // Also copies the project's client id, survey id and version into the session, or
            // zeros them for null, so Session must be set before a project is assigned.
            set
            {
                this.contextStateProvider.SetValue(PROJECT_KEY, value);
                this.Session.ClientId = value == null ? 0 : value.Settings.ClientId;
                this.Session.SurveyId = value == null ? 0 : value.Settings.Id;
                this.Session.Version = value == null ? 0 : value.Settings.Version;
            }
        }

        public ProjectMode ProjectMode
        {
            get
            {
                return sessionStateProvider.GetValue<ProjectMode>(PROJECTMODE_KEY);
            }
            set
            {
                // Changing the mode invalidates the current session; setting the same mode again
                // does nothing.
                if (sessionStateProvider.GetValue<ProjectMode>(PROJECTMODE_KEY) != value)
                {
                    if (Session != null)
                    {
                        Session.Invalidate();
                    }

                    sessionStateProvider.SetValue(PROJECTMODE_KEY, value);
                }
            }
        }

        public PageDefinition SessionInfoProviderCurrentPageDefinition
        {
            get
            {
                return contextStateProvider.GetValue<PageDefinition>(CURRENT_PAGEDEFINITION_KEY);
            }
            set
            {
                contextStateProvider.SetValue(CURRENT_PAGEDEFINITION_KEY, value);
            }
        }

        public RespondentPage CurrentPage
        {
            get
            {
                return contextStateProvider.GetValue<RespondentPage>(CURRENT_RESPONDENT_PAGE_KEY);
            }
            set
            {
                contextStateProvider.SetValue(CURRENT_RESPONDENT_PAGE_KEY, value);
            }
        }

        public bool InvalidFlowExecutionOccured
        {
            get
            {
                return contextStateProvider.GetValue<bool>(INVALIDFLOWEXECUTIONOCCURED, false);
            }
            set
            {
                contextStateProvider.SetValue(INVALIDFLOWEXECUTIONOCCURED, value);
            }
        }

        public InfiniteSequenceLoopValidator InfiniteSequenceLoopValidator
        {
            get
            {
                // Created on first read and stored, so later reads from the same context state get
                // the same validator.
                InfiniteSequenceLoopValidator infiniteSequenceLoopValidator =
                    contextStateProvider.GetValue<InfiniteSequenceLoopValidator>(INFINITESEQUENCELOOPVALIDATOR);

                if (infiniteSequenceLoopValidator == null)
                {
                    infiniteSequenceLoopValidator = new InfiniteSequenceLoopValidator();
                    contextStateProvider.SetValue(INFINITESEQUENCELOOPVALIDATOR, infiniteSequenceLoopValidator);
                }

                return infiniteSequenceLoopValidator;
            }
        }

        public IEnumerable<Answer> UrlImportValues
        {
            get
            {
                return this.contextStateProvider.GetValue<IEnumerable<Answer>>(URL_ANSWERS_KEY);
            }
            set
            {
                this.contextStateProvider.SetValue(URL_ANSWERS_KEY, value);
            }
        }

        private const string ClientSideTrackedAnswersKey = "ClientSideTrackedAnswers";

        /// The answers that are tracked in the browser.
        public AnswerCollection ClientSideTrackedAnswers
        {
            get
            {
                // Created empty on first read and stored, so answers added to the returned
                // collection stay in the context state.
                AnswerCollection result = this.contextStateProvider.GetValue<AnswerCollection>(ClientSideTrackedAnswersKey);
                if (result == null)
                {
                    result = new AnswerCollection();
                    this.contextStateProvider.SetValue(ClientSideTrackedAnswersKey, result);
                }
                return result;
            }
        }

        /// <summary>
        /// Sets the project, session, parser and mode keys of the context provider to null, then
        /// clears both providers and the survey context.
        /// </summary>
        public void Clear()
        {
            this.contextStateProvider.SetValue(PROJECT_KEY, null);
            this.contextStateProvider.SetValue(RESPONDENTSESSION_KEY, null);
            this.contextStateProvider.SetValue(PARSER_KEY, null);
            this.contextStateProvider.SetValue(PROJECTMODE_KEY, null);

            this.contextStateProvider.ClearState();
            this.sessionStateProvider.ClearState();
            this.SurveyContext.Clear();
        }

        /// <summary>
        /// Switches the survey context to the New engine when the project uses S2 and the context
        /// is Legacy, and to Legacy in the opposite case; matching pairs are left alone.
        /// </summary>
        private void ValidateSurveyEngineVersion(IProject project)
        {
            if ((SurveyContext.Version == SurveyEngineVersion.Legacy && project.UseS2) ||
                SurveyContext.Version == SurveyEngineVersion.New && !project.UseS2)
            {
                this.SurveyContext.SwitchVersion(project.UseS2 ? SurveyEngineVersion.New : SurveyEngineVersion.Legacy);
            }
        }
    }
}
