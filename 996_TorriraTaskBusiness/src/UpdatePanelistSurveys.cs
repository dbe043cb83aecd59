/*
 * Processes panelist modification logs for every client that has a panel database. For each client
 * it sets a thread principal for that client, builds an expression evaluator and creates a log
 * helper with a configured batch size. It then processes panelist logs, then attribute logs, and
 * finally deletes logs older than the configured retention. An exception for any client ends the
 * whole run and is only logged.
 */
using Evsano.API.SurveyEngine;
using Evsano.Data;
using Torrira.Diagnostic;
using Evsano.Framework.Configuration;
using Evsano.Framework.Security;
using Evsano.Model.EvsanoDatabase;
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Security.Principal;
using System.Threading;
using Torrira.SAT.BLL;

namespace Torrira.Task.Business
{
    public class UpdatePanelistSurveys : ICancellableTask
    {

        /// <summary>
        /// Batch size setting key, with 1000 used when the setting is absent.
        /// </summary>
        private const string PanelModifLogsBatchSizeKey = "PanelModifLogsBatchSize";
        private const int DefaultNumberOfLogs = 1000;

        /// <summary>
        /// Retention setting key, with 60 days used when the setting is absent.
        /// </summary>
        private const string PanelModifLogsDaysOfRetentionKey = "PanelModifLogsDaysOfRetention";
        private const int DefaultDaysofRetention = 60;

        /// <summary>
        /// Evaluates expressions for a respondent using each survey's questionnaire context. One
        /// wrapper is built per client per run, so the cached contexts last only for that client's
        /// processing.
        /// </summary>
        public class NormalExpressionEvaluatorWrapper : INormalExpressionEvaluator
        {
            private int clientId;
            private ConcurrentDictionary<int, Evsano.API.SAT.IQuestionnaireContext> contextCache;

            public NormalExpressionEvaluatorWrapper(int clientId)
            {
                this.clientId = clientId;
                this.contextCache = new ConcurrentDictionary<int, Evsano.API.SAT.IQuestionnaireContext>();
            }
            public bool Evaluate(int surveyId, int respondentId, string expression)
            {
                // The first call for a survey loads its context; later calls reuse it. Under
                // concurrent calls the loader may run more than once, but only one context is
                // kept.
                var context = this.contextCache.GetOrAdd(surveyId,
                    (int sId) => { return ContextProvider.GetQuestionnaireContext(clientId, sId, 0); });

                return context.EquationParser.ExecuteAdvanced(respondentId, expression);
            }
        }

        private int currentClientId;

        #region Implementation of ICancellableTask/ITask

        public void Start(CancellationToken executingTask)
        {
            try
            {
                var clients = DataContext.System.GetClients();
                foreach (Evsano.Model.EvsanoDatabase.Client client in clients)
                {
                    SetCurrentThreadClient(client);
                    // The principal is set even for clients without a panel database, which are
                    // then skipped.
                    if (DataContext.System.HasPanelDatabase(client.Id))
                    {
                        UpdatePanelistSurveys.NormalExpressionEvaluatorWrapper evaluator =
                            new UpdatePanelistSurveys.NormalExpressionEvaluatorWrapper(client.Id);

                        var panelModifLogsBatchSize = ConfigManager.ApplicationConfig.GetInt(PanelModifLogsBatchSizeKey, DefaultNumberOfLogs);

                        Evsano.Data.Helpers.PanelistLogsHelper helper =
                            DataContext.Current.Panelist.InitializePanelistLogHelper(client.Id, evaluator, panelModifLogsBatchSize);

                        // Both kinds of log are processed before cleanup, so cleanup comes after
                        // this client's logs have been handled.
                        helper.ProcessPanelistModifLogs();

                        helper.ProcessPanelistAttributeModifLogs();


                        // The retention setting is read again for each client and passed to the
                        // cleanup call along with the client id.
                        var panelModifLogsDaysOfRetention = ConfigManager.ApplicationConfig.GetInt(PanelModifLogsDaysOfRetentionKey, DefaultDaysofRetention);
                        //cleanup PanelistModify Rows older than the configurable value from each client
                        helper.CleanModfiLogs(client.Id, panelModifLogsDaysOfRetention);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "UpdatePanelistSurveys task error");
            }
            
        }

        #endregion

        #region Private methods
        /// <summary>
        /// Same identity setup as the recycle-bin task: a roleless principal wrapping this client's
        /// id, 0, an empty string and the local time zone.
        /// </summary>
        private void SetCurrentThreadClient(Evsano.Model.EvsanoDatabase.Client client)
        {
            currentClientId = client.Id;

            var identity = new AuthenticatedIdentity(currentClientId, 0, String.Empty, System.TimeZoneInfo.Local);
            Thread.CurrentPrincipal = new GenericPrincipal(identity, null);
        }
        #endregion
        public void Cancel()
        {
        }
    }
}
