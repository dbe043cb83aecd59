/*
 * Exposes diagnostics and supervisor-monitoring calls by turning each request into a relative URL
 * on the command-center service. Each URL is sent through CommandCenterProxy with the caller's
 * Token, both taken from the MultiModeFacade base. Paged grid reads go through
 * ExecuteDataTableRequest, which takes the grid's DataTableParamsDTO and returns a
 * DataTableResultDTO of the named row type. Plain reads take the raw string from ExecuteGetRequest
 * and either deserialize it with Json.NET or hand it back unchanged. No state is kept here beyond
 * what the base holds, so the methods can be called in any order.
 */
using System.Collections.Generic;
using System.Linq;
using Evsano.API.DTO;
using Evsano.API.Projects.DTO;
using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json;
using System;
using Torrira.Diagnostic;

namespace Evsano.Data.Facades.MultiMode
{
    public class DiagnosticsFacade : MultiModeFacade, IDiagnosticsFacade
    {
        public DiagnosticsFacade(MultiModeContext context) : base(context) { }

        /// <summary>
        /// The projects string goes into the query unchanged; this method neither splits nor
        /// reformats it.
        /// </summary>
        public DataTableResultDTO GetLiveSessions(DataTableParamsDTO tableParams, string projects)
        {
            return CommandCenterProxy.ExecuteDataTableRequest<LiveSessionDTO>($"diagnostics/sessions/live/?projectIds={projects}", Token, tableParams);
        }

        public DataTableResultDTO GetRecordedSessions(DataTableParamsDTO tableParams)
        {
            return CommandCenterProxy.ExecuteDataTableRequest<RecordedSessionDTO>($"diagnostics/sessions/recorded", Token, tableParams);
        }

        /// <summary>
        /// Deserializes the response straight into a single RecordedSessionDTO; unlike the list
        /// readers below, it has no guard for an empty response body.
        /// </summary>
        public RecordedSessionDTO GetRecordedSession(int id)
        {
            return JsonConvert.DeserializeObject<RecordedSessionDTO>(CommandCenterProxy.ExecuteGetRequest($"diagnostics/sessions/recorded/{id}", Token));
        }

        /// <summary>
        /// projectId and webSpaceId default to 0 and are always written into the query, so a call
        /// with neither gives diagnostics/servers?webSpaceId=0&amp;projectId=0; GetCawiConnections
        /// and GetErrors follow the same pattern.
        /// </summary>
        public DataTableResultDTO GetServerStatistics(DataTableParamsDTO tableParams, int projectId = 0, int webSpaceId = 0)
        {
            return CommandCenterProxy.ExecuteDataTableRequest<ProjectStatisticsServerDTO>($"diagnostics/servers?webSpaceId={webSpaceId}&projectId={projectId}", Token, tableParams);
        }

        public DataTableResultDTO GetCawiConnections(DataTableParamsDTO tableParams, int projectId = 0, int webSpaceId = 0)
        {
            return CommandCenterProxy.ExecuteDataTableRequest<ProjectCawiConnection>($"diagnostics/cawi/sessions?webSpaceId={webSpaceId}&projectId={projectId}", Token, tableParams);
        }

        public DataTableResultDTO GetErrors(DataTableParamsDTO tableParams, int projectId = 0, int webSpaceId = 0)
        {
            return CommandCenterProxy.ExecuteDataTableRequest<ErrorLog>($"diagnostics/errors?webSpaceId={webSpaceId}&projectId={projectId}", Token, tableParams);
        }

        /// <summary>
        /// Unpaged form of the project sync history: a null or empty response yields an empty
        /// sequence rather than null, so callers can enumerate the result directly.
        /// </summary>
        public IEnumerable<CAPISyncHistory> GetCAPISyncHistories(int projectId)
        {
            var json = CommandCenterProxy.ExecuteGetRequest($"diagnostics/projects/{projectId}/capi/syncHistory", Token);

            if (string.IsNullOrEmpty(json))
            {
                return Enumerable.Empty<CAPISyncHistory>();
            }

            return JsonConvert.DeserializeObject<IEnumerable<CAPISyncHistory>>(json);
        }

        /// <summary>
        /// Reads the same path as GetCAPISyncHistories, but passes the grid's paging parameters to
        /// the proxy and returns a DataTableResultDTO.
        /// </summary>
        public DataTableResultDTO GetProjectCAPISyncHistories(DataTableParamsDTO tableParams, int projectId)
        {
            return CommandCenterProxy.ExecuteDataTableRequest<CAPISyncHistory>($"diagnostics/projects/{projectId}/capi/syncHistory", Token, tableParams);
        }

        public DataTableResultDTO GetModuleCAPISyncHistories(DataTableParamsDTO tableParams, int projectId,
            string moduleId)
        {
            return CommandCenterProxy.ExecuteDataTableRequest<CAPISyncHistory>($"diagnostics/projects/{projectId}/modules/{moduleId}/capi/syncHistory", Token, tableParams);
        }

        /// <summary>
        /// Uses the same empty-response guard as GetCAPISyncHistories; the DataTable overload below
        /// reads the same interviewer path.
        /// </summary>
        public IEnumerable<CAPISyncHistory> GetCAPIInterviewerSyncHistories(int interviewerId)
        {
            var json = CommandCenterProxy.ExecuteGetRequest($"diagnostics/capi/interviewers/{interviewerId}/syncHistory", Token);

            if (string.IsNullOrEmpty(json))
            {
                return Enumerable.Empty<CAPISyncHistory>();
            }

            return JsonConvert.DeserializeObject<IEnumerable<CAPISyncHistory>>(json);
        }

        public DataTableResultDTO GetCAPIInterviewerSyncHistories(DataTableParamsDTO tableParams, int interviewerId)
        {
            return CommandCenterProxy.ExecuteDataTableRequest<CAPISyncHistory>($"diagnostics/capi/interviewers/{interviewerId}/syncHistory", Token, tableParams);
        }

        /// <summary>
        /// Deletes through the same project sync-history path that GetCAPISyncHistories and
        /// GetProjectCAPISyncHistories read; the method returns nothing.
        /// </summary>
        public void DeleteCAPISyncHistories(int projectId)
        {
            CommandCenterProxy.ExecuteDeleteRequest($"diagnostics/projects/{projectId}/capi/syncHistory", Token);
        }

        public void DeleteCAPIInterviewerSyncHistories(int interviewerId)
        {
            CommandCenterProxy.ExecuteDeleteRequest($"diagnostics/capi/interviewers/{interviewerId}/syncHistory", Token);
        }

        public DataTableResultDTO GetCAPISyncLogs(DataTableParamsDTO tableParams)
        {
            return CommandCenterProxy.ExecuteDataTableRequest<StatisticsSynchronizationLogDTO>($"diagnostics/capi/syncLogs", Token, tableParams);
        }

        /// <summary>
        /// Returns the raw response text without deserializing it, leaving parsing of the log
        /// details to the caller.
        /// </summary>
        public string GetCAPISyncLogDetails(string syncLogId)
        {
            return CommandCenterProxy.ExecuteGetRequest($"diagnostics/capi/syncLogs/{syncLogId}", Token);
        }

        public void DeleteCAPISyncLog(string syncLogId)
        {
            CommandCenterProxy.ExecuteDeleteRequest($"diagnostics/capi/syncLogs/{syncLogId}", Token);
        }

        public DataTableResultDTO GetCAPIInterviewersByModule(DataTableParamsDTO tableParams, string modules)
        {
            return CommandCenterProxy.ExecuteDataTableRequest<ProjectAssignedAgentsDTO>($"diagnostics/capi/interviewers?modules={modules}", Token, tableParams);
        }

        #region Monitoring
        /// <summary>
        /// Builds the monitoring login query from all five arguments, with timeout written as its
        /// decimal value, and returns the service's raw response string.
        /// </summary>
        public string SupervisorLogin(string workstationId, string Mode, string prontoId, string context, int timeout)
        {
            string uri = $"monitoring/monitoringlogin?workstationId={workstationId}&prontoId={prontoId}&context={context}&timeout={timeout}&mode={Mode}";
            return CommandCenterProxy.ExecuteGetRequest(uri, Token);
        }

        /// <summary>
        /// Any exception from the proxy is logged and swallowed, so the method returns string.Empty
        /// on failure instead of throwing. LogoffMonitoring below behaves the same way, while the
        /// other monitoring calls have no try block and let exceptions propagate.
        /// </summary>
        public string SignoffMonitoring()
        {
            // Starts empty so that the failure path still returns a non-null string.
            string output = string.Empty;
            try
            {
                var payload = string.Format($"monitoring/supervisorsignoff", new object[] { });
                output = CommandCenterProxy.ExecuteGetRequest(payload, Token);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            return output;
        }

        public string LogoffMonitoring()
        {
            string output = string.Empty;
            try
            {
                var payload = string.Format($"monitoring/supervisorlogoff", new object[] { });
                output = CommandCenterProxy.ExecuteGetRequest(payload, Token);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            return output;
        }

        public string CreateMonitoringSession(string workstationId)
        {
            var payload = $"monitoring/createsession?workstationId={workstationId}";
            return CommandCenterProxy.ExecuteGetRequest(payload, Token);
        }

        /// <summary>
        /// Unlike SupervisorLogin, timeout arrives here as a string and is copied into the query
        /// unchanged.
        /// </summary>
        public string CompleteMonitoringSignon(string prontoId, string timeout)
        {
            string uri = $"monitoring/completesignon?prontoId={prontoId}&timeout={timeout}";
            return CommandCenterProxy.ExecuteGetRequest(uri, Token);
        }

        public string StartMonitoring(string agentId, string szMode)
        {
            string uri = $"monitoring/start?agentId={agentId}&mode={szMode}";
            return CommandCenterProxy.ExecuteGetRequest(uri, Token);
        }

        public string StopMonitoring()
        {
            string uri = $"monitoring/stop";
            return CommandCenterProxy.ExecuteGetRequest(uri, Token);
        }

        public string DebugMonitoring(string data)
        {
            string uri = $"monitoring/debug?data={data}";
            return CommandCenterProxy.ExecuteGetRequest(uri, Token);
        }

        public string WarningMonitoring(string data)
        {
            string uri = $"monitoring/warning";
            return CommandCenterProxy.ExecuteGetRequest(uri, Token);
        }

        public string ErrorMonitoring(string data)
        {
            string uri = $"monitoring/error";
            return CommandCenterProxy.ExecuteGetRequest(uri, Token);
        }

        #endregion
    }
}
