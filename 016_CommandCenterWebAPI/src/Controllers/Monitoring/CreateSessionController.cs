/*
 * Exposes a supervisor's audio monitoring actions as Web API controllers. Each controller takes
 * the supervisor id from the current identity's directory user id and hands the work to the shared
 * MonitoringSession. A session has to be created first. When no dispatcher exists yet, creation
 * builds a server list from a configured default address and from directory items whose name
 * contains "TorriraBridge", then calls MonitoringSession.Create with that list before it creates
 * the per-supervisor session. Login, complete-signon, start, stop and logoff then look the session
 * up by supervisor id and send back a failure result when none is found. MonitoringController
 * repeats several of these actions, but takes the supervisor id as an argument.
 */
using CommandCenter.WebAPI.Filters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using System.Web.Http.Description;
using Torrira.Common.DataAccessLayer;
using Evsano.Framework.Security;
using Torrira.CatiProxy.Parameter;
using System.Collections;
using Torrira.CatiProxy.AudioMonitoring;
using Torrira.Common.Collections;
using Torrira.Service;

namespace CommandCenter.WebAPI.Controllers.Monitoring
{
    /// <summary>
    /// Holds the values of a monitoring login as settable properties; the login actions below build
    /// a SupervisorLoginParameter from query arguments instead.
    /// </summary>
    public class LoginParameters
    {
        public String AgentId { get; set; }
        public String ProntoNumber { get; set; }
        public String SupervisorId { get; set; }
        public String Context { get; set; }
        public String SessionGuid { get; set; }
        public String WorkstationId { get; set; }
        public Int32 Timeout { get; set; }
    }

    /// <summary>
    /// Groups three string identifiers (agent, pronto and project) as settable properties.
    /// </summary>
    public class MoniterDataParameter
    {
        public String Agentd { get; set; }
        public String ProntoId { get; set; }
        public String ProjectId { get; set; }
    }


    /// <summary>
    /// Ends the caller's monitoring session through MonitoringSession.Logoff; unlike
    /// LogoffController it neither checks isMonitoringEnable first nor calls endSession afterwards.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class SignoffController : BaseApiController
    {
        [AuthorizeFeature("CAN_USE_MONITORING")]
        public HttpResponseMessage Get()
        {
            // The session guid is used here only in the log line; the supervisor id, the directory
            // user id as text, is the key for getSession.
            String szSessionGuid = CurrentIdentity.DirectoryServerClient.GetSessionGuid();
            String szSupervisorId = CurrentIdentity.DSUserId.ToString();

            MonitoringSession.globalInfo(szSupervisorId, "Trying sign off supervisor id {0} from session guid {1}", szSupervisorId, szSessionGuid);

            MonitoringSession session = MonitoringSession.getSession(szSupervisorId);
            if (session == null)
            {
                MonitoringSession.globalInfo(szSupervisorId, "Monitoring web session does not exist anymore.The supervisor did not open a audio monitoring session");
                // A missing session gives a 404 whose body text carries the supervisor id.
                return Request.CreateResponse(HttpStatusCode.NotFound, "Monitoring session not found for supervisor" + szSupervisorId);
            }
            session.debug("{0}processing signoff ajax request", session.getTag());
            // The reason text is passed as Logoff's second argument; MonitoringController.logoff
            // passes a workstation id in that position instead.
            ResponseResult rr = session.Logoff(szSupervisorId, "agent explicitly logged off");
            return Request.CreateResponse(HttpStatusCode.OK, rr);
        }
    }

    /// <summary>
    /// Creates the caller's monitoring session, first discovering bridge servers and creating the
    /// dispatcher if MonitoringSession reports none yet.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class CreateSessionController : BaseApiController
    {
        [AuthorizeFeature("CAN_USE_MONITORING")]
        public HttpResponseMessage Get(string workstationId = "0")
        {
            String szSessionGuid = CurrentIdentity.DirectoryServerClient.GetSessionGuid();
            String szSupervisorId = CurrentIdentity.DSUserId.ToString();

            // Once a dispatcher exists, the directory and configuration lookups below are skipped
            // and only the per-supervisor session is created from the supervisor id, workstation
            // id and session guid.
            if (MonitoringSession.isDispatcherCreated())
            {
                MonitoringSession.globalInfo(szSupervisorId, "createSession> A supervisor just enter in the monitoring page...");
                return Request.CreateResponse(HttpStatusCode.OK, MonitoringSession.createSession(szSupervisorId, workstationId, szSessionGuid));
            }
            MonitoringSession.globalInfo(szSupervisorId, "createSession> A supervisor just enter in the monitoring page. Trying to get voxcobridge server list ");

            DirectoryServer.DirectoryServerClient dsc = Torrira.Service.DirectoryServerService.Instance.GetSystemDirectoryServer(UInt32.MaxValue);
            // An unset address reads as the empty string, which later means "no default server".
            String remoteServer = Torrira.Service.ConfigService.Instance.GetString("MonitoringTorriraBridgeServerAddress", "");
            Int32 remoteMessageTimeout = Torrira.Service.ConfigService.Instance.GetInt("MonitoringTorriraBridgeRequestTimeout", 30);
            // The retry count defaults to 3 and is the only configured value here that reaches
            // MonitoringSession.Create.
            Int32 retry = Torrira.Service.ConfigService.Instance.GetInt("CatiLinkDownFaultTolerance", 3);

            CServerList servers = new CServerList();

            // A configured address becomes the list's default before any server discovered in the
            // directory is pushed.
            if (remoteServer.Length != 0)
            {
                MonitoringSession.globalInfo(szSupervisorId, "createSession> A supervisor just enter in the monitoring page ... Found parameter to connect to {0}. Using this one as default parameters", remoteServer);
                servers.setDefault(remoteServer);
            }
            uint boid = 0;
            if (dsc != null)
            {
                // The item list is read beneath the base item that GetBaseItemId returns for
                // argument 1; boid stays 0 only when no directory client was obtained.
                boid = dsc.GetBaseItemId(1u);
                IVoxDataList xml = dsc.GetItems(boid);
                // Every row of the item list is examined; rows whose name does not match are
                // skipped without logging.
                for (int i = 0; i < xml.RowCount() && xml != null; i++)
                {
                    // A case-sensitive substring match, so a row named "Site2-TorriraBridge"
                    // qualifies while "torrirabridge" does not.
                    if (xml.GetRowStringValue(i, "Name").IndexOf("TorriraBridge") >= 0)
                    {
                        // Failures for one row, such as a failed cast or a null property value,
                        // are logged, and the scan continues with the next row, so one bad item
                        // does not stop discovery.
                        try
                        {
                            //get the dissector properties
                            uint id = xml.GetRowUIntValue(i, "ID");
                            // The item's property page 10026 is expected to be a SortedList; any
                            // other type throws InvalidCastException, which is caught below.
                            SortedList ht = (SortedList)dsc.GetItemPageProperties(id, 10026u);
                            CServer server = new CServer();
                            // Every key and value is copied into the server as strings, in the
                            // SortedList's key order.
                            foreach (DictionaryEntry entry in ht)
                            {
                                server.AddParameter(entry.Key.ToString(), entry.Value.ToString());
                            }
                            // A server is reported as added only if it has parameters and Push
                            // accepts it; otherwise the warning logs the server's "error"
                            // parameter, or an empty string when it has none.
                            if (!server.isEmpty() && servers.Push(server))
                            {
                                MonitoringSession.globalInfo(szSupervisorId, "createSession> found voxcobridge on host {0}.. Adding server in the available service list", server.Get("peerlocation", ""));
                            }
                            else
                            {
                                MonitoringSession.globalWarning(szSupervisorId, "createSession> found voxcobridge but the server description is not valid -- {0}", server.Get("error", ""));
                            }
                        }
                        catch (System.Exception e)
                        {
                            MonitoringSession.globalError(szSupervisorId, "createSession> Caught an exeception... unable to get server list from peer server -- {0}", e.Message); ;
                        }
                    }
                }
            }
            // The count can be zero, and Create is still called in that case.
            MonitoringSession.globalInfo(szSupervisorId, "createSession> We have found {0} voxcobridge server on the network ...", servers.getCount());
            // Create has to run before createSession so that the next request takes the
            // early-return branch above.
            MonitoringSession.Create(servers, retry);
            return Request.CreateResponse(HttpStatusCode.OK, MonitoringSession.createSession(szSupervisorId, workstationId, szSessionGuid));
        }
    }

    /// <summary>
    /// Forwards the supervisor's confirmation of a remote signon to the existing monitoring
    /// session.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class CompleteSignonController : BaseApiController
    {
        [AuthorizeFeature("CAN_USE_MONITORING")]
        public HttpResponseMessage Get(string prontoId, string timeout)
        {
            String szSessionGuid = CurrentIdentity.DirectoryServerClient.GetSessionGuid();
            String szSupervisorId = CurrentIdentity.DSUserId.ToString();
            MonitoringSession session = MonitoringSession.getSession(szSupervisorId);
            if (session == null)
            {
                MonitoringSession.globalError(szSupervisorId, "Monitoring web session does not exist anymore.\r\n                                                            Not able to send complete signon.");
                // The failure result is marked "complete-remote-signon" with the code "NO-SESSION"
                // and is sent with status 404.
                ResponseResult result = new ResponseResult(false, "complete-remote-signon", MonitoringSession.getPeerName(), "NO-SESSION", "Monitor session not found. Confirm signon failed.");
                return Request.CreateResponse(HttpStatusCode.NotFound, result);
            }
            session.debug("{0}processing complete signon ajax request...", session.getTag());
            ResponseResult rr = session.CompleteSignon(szSupervisorId, prontoId, timeout);
            return Request.CreateResponse(HttpStatusCode.OK, rr);
        }
    }

    [ApiExplorerSettings(IgnoreApi = true)]
    public class ErrorMonitoringController : BaseApiController
    {
        [AuthorizeFeature("CAN_USE_MONITORING")]
        public HttpResponseMessage Get()
        {
            return null;
        }
    }

    [ApiExplorerSettings(IgnoreApi = true)]
    public class WarningMonitoringController : BaseApiController
    {
        [AuthorizeFeature("CAN_USE_MONITORING")]
        public HttpResponseMessage Get()
        {
            return null;
        }
    }

    [ApiExplorerSettings(IgnoreApi = true)]
    public class DebugMonitoringController : BaseApiController
    {
        [AuthorizeFeature("CAN_USE_MONITORING")]
        public HttpResponseMessage Get()
        {
            return null;
        }
    }

    /// <summary>
    /// Stops the caller's current monitoring through the session's Stop call, keyed by the
    /// supervisor id.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class StopMonitoringController : BaseApiController
    {
        [AuthorizeFeature("CAN_USE_MONITORING")]
        public HttpResponseMessage Get()
        {
            String szSessionGuid = CurrentIdentity.DirectoryServerClient.GetSessionGuid();
            String szSupervisorId = CurrentIdentity.DSUserId.ToString();
            MonitoringSession session = MonitoringSession.getSession(szSupervisorId);
            if (session == null)
            {
                MonitoringSession.globalError(szSupervisorId, "Monitor web session does not exist anymore. Not able to stop and send stop monitoring request");
                // Unlike the signon failure result, this one also carries the supervisor id before
                // the action name "monitor-stop".
                ResponseResult result = new ResponseResult(false, szSupervisorId, "monitor-stop", MonitoringSession.getPeerName(), "NO-SESSION", "Monitor session not found. Stop-Monitoring failed.");
                return Request.CreateResponse(HttpStatusCode.NotFound, result);
            }
            session.debug("{0}processing stop monitoring ajax request...", session.getTag());
            ResponseResult rr = session.Stop(szSupervisorId);
            return Request.CreateResponse(HttpStatusCode.OK, rr);
        }
    }

    /// <summary>
    /// Starts monitoring of one agent for the calling supervisor in the requested mode.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class StartMonitoringController : BaseApiController
    {
        [AuthorizeFeature("CAN_USE_MONITORING")]
        public HttpResponseMessage Get(string agentId, string mode)
        {
            String szSessionGuid = CurrentIdentity.DirectoryServerClient.GetSessionGuid();
            String szSupervisorId = CurrentIdentity.DSUserId.ToString();
            MonitoringSession session = MonitoringSession.getSession(szSupervisorId);
            if (session == null)
            {
                MonitoringSession.globalError(szSupervisorId, "Monitoring web session does not exist anymore. Not able to start and send start monitoring request");
                // The not-found result carries the supervisor id and the action name
                // "monitor-start", and is sent with status 404.
                ResponseResult result = new ResponseResult(false, szSupervisorId, "monitor-start", MonitoringSession.getPeerName(), "Monitor session not found. Start-Monitoring failed.");
                return Request.CreateResponse(HttpStatusCode.NotFound, result);
            }
            session.debug("{0}processing start monitoring ajax request...", session.getTag());
            // The first argument is always "agent" here, so this action only ever starts agent
            // monitoring.
            ResponseResult rr = session.Start("agent", szSupervisorId, agentId, mode);
            return Request.CreateResponse(HttpStatusCode.OK, rr);
        }
    }

    /// <summary>
    /// Logs the supervisor off monitoring and then ends the web session; each early exit answers
    /// 200, never 404.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class LogoffController : BaseApiController
    {
        [AuthorizeFeature("CAN_USE_MONITORING")]
        public HttpResponseMessage Get()
        {
            String szSessionGuid = CurrentIdentity.DirectoryServerClient.GetSessionGuid();
            String szSupervisorId = CurrentIdentity.DSUserId.ToString();
            // When monitoring is not enabled, no session lookup happens and the body is an empty
            // string.
            if (!MonitoringSession.isMonitoringEnable())
            {
                MonitoringSession.globalDebug(szSupervisorId, "No audio session opened. Audio monitoring logoff is ignored...");
                return Request.CreateResponse(HttpStatusCode.OK, "");
            }
            MonitoringSession session = MonitoringSession.getSession(szSupervisorId);
            if (session == null)
            {
                MonitoringSession.globalInfo(szSupervisorId, "Monitoring web session does not exist anymore or the supervisor did not open a audio monitoring session");
                // A missing session is reported as 200 with an explanatory text rather than a
                // ResponseResult.
                return Request.CreateResponse(HttpStatusCode.OK, "No monitoring session was found for supervisor " + szSupervisorId);
            }
            session.debug("{0}processing logoff request", session.getTag());
            ResponseResult rr = session.Logoff(szSupervisorId, "agent explicitly logged off");
            // endSession takes the session guid, while the lookup above was keyed by the
            // supervisor id; it runs only after Logoff has returned its result.
            MonitoringSession.endSession(szSessionGuid);
            return Request.CreateResponse(HttpStatusCode.OK, rr);
        }
    }

    /// <summary>
    /// Signs the supervisor on to monitoring; Get and Post build the same SupervisorLoginParameter
    /// and return 200 even when the login fails, with the failure reported inside the
    /// LoginResponse.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class MonitoringLoginController : BaseApiController
    {
        [AuthorizeFeature("CAN_USE_MONITORING")]
        public HttpResponseMessage Get(string workstationId, string mode, string prontoId, string context, int timeout)
        {
            String sessionGuid = CurrentIdentity.DirectoryServerClient.GetSessionGuid();
            String supervisorId = CurrentIdentity.DSUserId.ToString();
            // Get takes the context from the caller's identity and ignores the context argument,
            // whereas Post uses the argument.
            String contextStr = CurrentIdentity.Context;
            SupervisorLoginParameter parameters = new SupervisorLoginParameter
            {
                m_szContext = contextStr,
                m_szProntoId = prontoId,
                m_szSessionGuid = sessionGuid,
                m_szSupervisorId = supervisorId,
                m_szWorkstationId = workstationId,
                m_szMode = mode,
                m_iTimeout = timeout
            };
            MonitoringSession session = MonitoringSession.getSession(parameters.m_szSupervisorId);
            LoginResponse result;

            // The session check comes before the empty-id check, so an empty supervisor id with no
            // session yields "NO-SESSION", not "NO-SUPERVISOR-ID".
            if (session == null)
            {
                MonitoringSession.globalError(parameters.m_szSupervisorId, "Monitoring web session does not exist anymore. Not able to send supervisor login request.");
                result = new LoginResponse(false, "supervisor-signon", MonitoringSession.getPeerName(), "NO-SESSION", "Invalid parameter. Not able to log you in. Please close your sessions and re-open.");
            }
            else
            if (parameters.m_szSupervisorId.Length == 0)
            {
                result = new LoginResponse(false, "supervisor-signon", MonitoringSession.getPeerName(), "NO-SUPERVISOR-ID", "Invalid input parameter. No supervisor id provided by the web client");
            }
            else
            {
                session.debug("{0}processing login ajax request with ProntoId: {1}, sessionguid: {2}, workstationid: {3}", session.getTag(), parameters.m_szProntoId, parameters.m_szSessionGuid, parameters.m_szWorkstationId);
                // Only this branch reaches the bridge; both failure branches build their response
                // locally.
                result = session.SupervisorLogin(parameters);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result);

        }

        [AuthorizeFeature("CAN_USE_MONITORING")]
        public HttpResponseMessage Post(string workstationId, string mode, string prontoId, string context, int timeout)
        {
            String sessionGuid = CurrentIdentity.DirectoryServerClient.GetSessionGuid();
            String supervisorId = CurrentIdentity.DSUserId.ToString();
            // Same steps as Get, except that the context comes from the request argument.
            SupervisorLoginParameter parameters = new SupervisorLoginParameter
            {
                m_szContext = context,
                m_szProntoId = prontoId,
                m_szSessionGuid = sessionGuid,
                m_szSupervisorId = supervisorId,
                m_szWorkstationId = workstationId,
                m_szMode = mode,
                m_iTimeout = timeout
            };
            MonitoringSession session = MonitoringSession.getSession(parameters.m_szSupervisorId);
            LoginResponse result;

            if (session == null)
            {
                MonitoringSession.globalError(parameters.m_szSupervisorId, "Monitoring web session does not exist anymore. Not able to send supervisor login request.");
                result = new LoginResponse(false, "supervisor-signon", MonitoringSession.getPeerName(), "NO-SESSION", "Invalid parameter. Not able to log you in. Please close your sessions and re-open.");
            }
            else
            if (parameters.m_szSupervisorId.Length == 0)
            {
                result = new LoginResponse(false, "supervisor-signon", MonitoringSession.getPeerName(), "NO-SUPERVISOR-ID", "Invalid input parameter. No supervisor id provided by the web client");
            }
            else
            {
                session.debug("{0}processing login ajax request with ProntoId: {1}, sessionguid: {2}, workstationid: {3}", session.getTag(), parameters.m_szProntoId, parameters.m_szSessionGuid, parameters.m_szWorkstationId);
                result = session.SupervisorLogin(parameters);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result);
        }
    }


    /// <summary>
    /// Repeats several monitoring actions, but each method takes the supervisor id as an argument
    /// instead of reading it from CurrentIdentity.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class MonitoringController : BaseApiController
    {
        /// <summary>
        /// Passes workstationId as Logoff's second argument, the position where the other callers
        /// pass a reason text.
        /// </summary>
        public HttpResponseMessage logoff(String supervisorId, String workstationId)
        {

            MonitoringSession session = MonitoringSession.getSession(supervisorId);
            if (session == null)
            {
                MonitoringSession.globalError(supervisorId, "Monitoring web session does not exist anymore. Not able to send supervisor logoff request.");
                // A missing session answers 200 with plain text, unlike the 404 that
                // stopMonitoring and completeSignon return.
                return Request.CreateResponse(HttpStatusCode.OK, "Monitor session not found. Confirm signon failed.");
            }
            session.debug("{0}processing logoff ajax request: workstationid: {1}", session.getTag(), workstationId);
            ResponseResult rr = session.Logoff(supervisorId, workstationId);
            return Request.CreateResponse(HttpStatusCode.OK, rr);
        }

        /// <summary>
        /// Same lookup, 404 result and Stop call as StopMonitoringController, using the supplied
        /// supervisor id.
        /// </summary>
        public HttpResponseMessage stopMonitoring(String supervisorId)
        {
            MonitoringSession session = MonitoringSession.getSession(supervisorId);

            if (session == null)
            {
                MonitoringSession.globalError(supervisorId, "Monitor web session does not exist anymore. Not able to stop and send stop monitoring request");
                ResponseResult result = new ResponseResult(false, supervisorId, "monitor-stop", MonitoringSession.getPeerName(), "NO-SESSION", "Monitor session not found. Stop-Monitoring failed.");
                return Request.CreateResponse(HttpStatusCode.NotFound, result);
            }

            session.debug("{0}processing stop monitoring ajax request...", session.getTag());
            ResponseResult rr = session.Stop(supervisorId);
            return Request.CreateResponse(HttpStatusCode.OK, rr);
        }

        /// <summary>
        /// Same steps as CompleteSignonController; requestedTimeout is passed through as a string.
        /// </summary>
        public HttpResponseMessage completeSignon(String supervisorId, String prontoId, String requestedTimeout)
        {
            MonitoringSession session = MonitoringSession.getSession(supervisorId);

            if (session == null)
            {
                MonitoringSession.globalError(supervisorId, "Monitoring web session does not exist anymore.\r\n                                                            Not able to send complete signon.");
                ResponseResult result = new ResponseResult(false, "complete-remote-signon", MonitoringSession.getPeerName(), "NO-SESSION", "Monitor session not found. Confirm signon failed.");
                return Request.CreateResponse(HttpStatusCode.NotFound, result);
            }

            session.debug("{0}processing complete signon ajax request...", session.getTag());
            ResponseResult rr = session.CompleteSignon(supervisorId, prontoId, requestedTimeout);
            return Request.CreateResponse(HttpStatusCode.OK, rr);
        }

        /// <summary>
        /// Same discovery as CreateSessionController.Get, but keyed on caller-supplied ids, with
        /// sessionID used in place of the identity's session guid.
        /// </summary>
        public HttpResponseMessage createSession(String supervisorId, String workstationId, String sessionID)
        {
            if (MonitoringSession.isDispatcherCreated())
            {
                MonitoringSession.globalInfo(supervisorId, "createSession> A supervisor just enter in the monitoring page ... Dispacher already created");
                return Request.CreateResponse(HttpStatusCode.OK, MonitoringSession.createSession(supervisorId, workstationId, sessionID));
            }
            MonitoringSession.globalInfo(supervisorId, "createSession> A supervisor just enter in the monitoring page ... Dispacher not created yet. Trying to get voxcobridge server list");

            DirectoryServer.DirectoryServerClient dsc = Torrira.Service.DirectoryServerService.Instance.GetSystemDirectoryServer(UInt32.MaxValue);
            String remoteServer = Torrira.Service.ConfigService.Instance.GetString("MonitoringTorriraBridgeServerAddress", "");
            Int32 remoteMessageTimeout = Torrira.Service.ConfigService.Instance.GetInt("MonitoringTorriraBridgeRequestTimeout", 30);
            Int32 retry = Torrira.Service.ConfigService.Instance.GetInt("CatiLinkDownFaultTolerance", 3);

            CServerList servers = new CServerList();

            if (remoteServer.Length != 0)
            {
                MonitoringSession.globalInfo(supervisorId, "createSession> A supervisor just enter in the monitoring page ... Found parameter to connect to {0}. Using this one as default parameters");
                servers.setDefault(remoteServer);
            }
            uint boid = 0;
            if (dsc != null)
            {
                boid = dsc.GetBaseItemId(1u);
                IVoxDataList xml = dsc.GetItems(boid);
                for (int i = 0; i < xml.RowCount() && xml != null; i++)
                {
                    if (xml.GetRowStringValue(i, "Name").IndexOf("TorriraBridge") >= 0)
                    {
                        try
                        {
                            //get the dissector properties
                            uint id = xml.GetRowUIntValue(i, "ID");
                            SortedList ht = (SortedList)dsc.GetItemPageProperties(id, 10026u);
                            CServer server = new CServer();
                            foreach (DictionaryEntry entry in ht)
                            {
                                server.AddParameter(entry.Key.ToString(), entry.Value.ToString());
                            }
                            // Here an empty server description is skipped without a warning, and a
                            // non-empty one is logged as added whatever Push returns.
                            if (!server.isEmpty())
                            {
                                servers.Push(server);
                                MonitoringSession.globalInfo(supervisorId, "createSession> found voxcobridge on host {0}.. Adding server in the available service list", server.Get("peerlocation", ""));
                            }
                        }
                        catch (System.Exception e)
                        {
                            MonitoringSession.globalError(supervisorId, "createSession> Caught an exeception... unable to get server list from peer server -- {0}", e.Message); ;
                        }
                    }
                }
            }
            MonitoringSession.globalInfo(supervisorId, "createSession> We have found {0} voxcobridge server on the network ...", servers.getCount());
            // Create runs even when discovery found nothing, before the per-supervisor session is
            // created.
            MonitoringSession.Create(servers, retry);

            return Request.CreateResponse(HttpStatusCode.OK, MonitoringSession.createSession(supervisorId, workstationId, sessionID));
        }
    }
  }
