/*
 * Declares the diagnostics operations of the multimode layer: deleting and reading CAPI sync
 * histories and logs, paged queries for interviewers, CAWI connections, errors, live and recorded
 * sessions and server statistics, and a set of monitoring calls. Paged queries take a
 * DataTableParamsDTO and return a DataTableResultDTO, while unpaged variants return
 * CAPISyncHistory sequences.
 */
using Evsano.API.DTO;
using Evsano.API.Enums.Client;
using Evsano.API.MultiMode;
using Evsano.API.MultiMode.DTO;
using Evsano.API.Projects.DTO;
using Evsano.API.Security;
using System.Collections.Generic;

namespace Evsano.Data.Facades.MultiMode
{
    /// <summary>
    /// Multimode diagnostics facade
    /// </summary>
    public interface IDiagnosticsFacade
    {
        /// <summary>
        /// Deletion is keyed by interviewer id, by project id, or by a string sync log id.
        /// </summary>
        void DeleteCAPIInterviewerSyncHistories(int interviewerId);
        void DeleteCAPISyncHistories(int projectId);
        void DeleteCAPISyncLog(string syncLogId);
        DataTableResultDTO GetCAPIInterviewersByModule(DataTableParamsDTO tableParams, string modules);
        /// <summary>
        /// Two overloads share this name: this one returns the whole history list, and the next
        /// returns one page for a data table.
        /// </summary>
        IEnumerable<CAPISyncHistory> GetCAPIInterviewerSyncHistories(int interviewerId);
        DataTableResultDTO GetCAPIInterviewerSyncHistories(DataTableParamsDTO tableParams, int interviewerId);
        IEnumerable<CAPISyncHistory> GetCAPISyncHistories(int projectId);
        string GetCAPISyncLogDetails(string syncLogId);
        DataTableResultDTO GetCAPISyncLogs(DataTableParamsDTO tableParams);
        /// <summary>
        /// Project and web space ids default to 0, so callers can omit either argument.
        /// </summary>
        DataTableResultDTO GetCawiConnections(DataTableParamsDTO tableParams, int projectId = 0, int webSpaceId = 0);
        DataTableResultDTO GetErrors(DataTableParamsDTO tableParams, int projectId = 0, int webSpaceId = 0);
        DataTableResultDTO GetLiveSessions(DataTableParamsDTO tableParams, string projects);
        DataTableResultDTO GetModuleCAPISyncHistories(DataTableParamsDTO tableParams, int projectId, string moduleId);
        DataTableResultDTO GetProjectCAPISyncHistories(DataTableParamsDTO tableParams, int projectId);
        RecordedSessionDTO GetRecordedSession(int id);
        DataTableResultDTO GetRecordedSessions(DataTableParamsDTO tableParams);
        DataTableResultDTO GetServerStatistics(DataTableParamsDTO tableParams, int projectId = 0, int webSpaceId = 0);

        /// <summary>
        /// Each monitoring call returns a string; timeout is a string here but an int in
        /// SupervisorLogin.
        /// </summary>
        string CompleteMonitoringSignon(string prontoId, string timeout);
        string DebugMonitoring(string data);
        string ErrorMonitoring(string data);
        string LogoffMonitoring();
        string SignoffMonitoring();
        string StartMonitoring(string agentId, string szMode);
        string StopMonitoring();
        string WarningMonitoring(string data);
        string CreateMonitoringSession(string workstationId);
        string SupervisorLogin(string workstationId, string szMode, string prontoId, string context, int timeout);
    }
}
