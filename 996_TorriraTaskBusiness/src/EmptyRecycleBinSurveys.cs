/*
 * Background task that empties each client's survey recycle bin, using that client's own retention
 * period in days. Before each client's call, it puts an identity for that client on the current
 * thread. If any client throws, the loop stops, the remaining clients are skipped, and the error
 * is only logged.
 */
using Evsano.Data;
using Torrira.Diagnostic;
using Evsano.Framework.Security;
using Evsano.Model.EvsanoDatabase;
using System;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using Torrira.SAT.BLL;

namespace Torrira.Task.Business
{
    public class EmptyRecycleBinSurveys : ICancellableTask
    {
        private int currentClientId;

        #region Implementation of ICancellableTask

        public void Start(CancellationToken executingTask)
        {
            try
            {
                var clients = DataContext.System.GetClients();
                foreach (Evsano.Model.EvsanoDatabase.Client client in clients)
                {
                    SetCurrentThreadClient(client);
                    ContextProvider.SurveyContext.EmptyRecycleBin(client.Id, client.RecycleBinRetentionInDays);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "EmptyRecycleBinSurveys task error");
            }

        }

        #endregion
        #region Private methods
        /// <summary>
        /// Remembers the client id and replaces Thread.CurrentPrincipal with a GenericPrincipal
        /// that has no roles. The principal wraps an AuthenticatedIdentity built from that id, 0,
        /// an empty string and the local time zone.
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
