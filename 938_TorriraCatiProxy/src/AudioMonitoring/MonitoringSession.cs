/*
 * Keeps one audio monitoring session per supervisor id in a static registry, and relays that
 * supervisor's login, monitoring and logoff requests to the shared Dispatcher as frames. Create
 * runs at startup: an empty server list marks a CATI-only setup, otherwise it builds the
 * Dispatcher and enables monitoring. createSession registers or reuses the session under the
 * supervisor id and maps the HTTP session token to that id; endSession removes both entries.
 * SupervisorLogin and CompleteSignon set the signed-in flag and current pronto id, Logoff clears
 * both, and a remote-agent-disconnected event clears the flag; getLoginState reads them. Both
 * static dictionaries are only touched under m_lock.
 */
using System;
using System.Collections.Generic;

using Torrira.CatiProxy.Core;
using Torrira.CatiProxy.Core.Trace;
using Torrira.CatiProxy.Frame;
using Torrira.CatiProxy.Parameter;
using Torrira.CatiProxy.AudioMonitoring.Frame;

namespace Torrira.CatiProxy.AudioMonitoring
{
	public class MonitoringSession : IUnsollictedEventNotifier
	{

		// used to keep the agent agent with webserver session
		private static Dictionary<string, string> m_HttpSessions = new Dictionary<string, string>();

		// all the session for a specificitied ( supervisor id ) are indexed per http session token

		private static Dictionary<string, MonitoringSession> m_Sessions = new Dictionary<string, MonitoringSession>();
		/// <summary>
		/// Guards m_Sessions, m_HttpSessions and the enable flag. endSession calls getSession and
		/// Create calls SetMonitoringEnable while already holding it, which works because C# lock
		/// is re-entrant on the same thread.
		/// </summary>
		private static object m_lock = new object();
		/// <summary>
		/// Serializes the global* helpers so that messages from different supervisors go through
		/// the one static logger one at a time.
		/// </summary>
		private static object m_GlobalLoggerLock = new object();
		private static bool m_bMonitoringEnable = false;
		/// <summary>
		/// Set by Create when no bridge server is listed; it makes isDispatcherCreated report true
		/// even though no Dispatcher exists.
		/// </summary>
		private static bool m_CatiOnly = false;
		/// <summary>
		/// Stays 0 until Create sees a non-empty server list, so isServerListCreated reports false
		/// in a CATI-only setup.
		/// </summary>
		private static int m_iServerCount = 0;

		private static TorriraLogger m_GlobalLogger = new TorriraLogger("MonitoringSession", "");

		/// <summary>
		/// Results of getLoginState. SupervisorLogin switches on them, and only needtologin falls
		/// through to an actual login request.
		/// </summary>
		public const int needtorelogin = 1;
		public const int alreadylogin = 2;
		public const int needtologin = 3;
		public const int localagentrelogin = 4;

		/// <summary>
		/// Pronto server id the supervisor is signed on to; getLoginState compares it with the
		/// requested id to choose between alreadylogin and a relogin.
		/// </summary>
		private string m_szCurrentProntId = "";

		// used when the local station is not an agent. The login status is based on the physi
		// location of the workstation

		private string m_szSupervisorStationId = "";
		private bool m_bSignedIn;
		/// <summary>
		/// Taken from the supervisor signon response; when true, a request for a different pronto
		/// server yields localagentrelogin instead of needtorelogin.
		/// </summary>
		private bool m_bLocalStation;
		private Dispatcher m_Dispatcher;
		private string m_szSupervisorId = "";
		private string m_szHttpSessionToken = "";
		private Tag m_Tag;
		private TorriraLogger m_Logger = new TorriraLogger("MonitoringSession", "");

		/// <summary>
		/// Without a supervisor id the tag is built from "0", and no HTTP token is stored, so
		/// isHttpSession only matches an empty token.
		/// </summary>
		public MonitoringSession()
		{
			m_Dispatcher = Dispatcher.getInstance();
			if (m_Dispatcher == null)
			{
				m_Logger._error("MonitoringSession> Socket dispacher is not created yet. No TCP communication will be available for audio monitoring");
			}
			m_Tag = new Tag("0");
		}

		public MonitoringSession(string szSupervisorId, string szHttpSessionToken)
		{
			m_Dispatcher = Dispatcher.getInstance();
			if (m_Dispatcher == null)
			{
				m_Logger._error("MonitoringSession> Socket dispacher is not created yet. No TCP communication will be available for audio monitoring");
			}

			m_Tag = new Tag(szSupervisorId);

			m_szHttpSessionToken = szHttpSessionToken;

			m_Logger._info("{0}creating audio monitoring session for supervisor id {1} ", m_Tag.getTag(), szSupervisorId);
		}

		/// <summary>
		/// Formats the message and logs it under the global logger lock, prefixed with a tag built
		/// from the supervisor id; string.Format throws FormatException if the format string
		/// references more arguments than paramlist holds.
		/// </summary>
		public static void globalError(string szSupervisorid, string szFmt, params object[] paramlist)
		{
			Tag tag = new Tag(szSupervisorid);
			lock (m_GlobalLoggerLock)
			{
				string szMsg = string.Format(szFmt, paramlist);
				m_GlobalLogger._error("{0}{1}", tag.getTag(), szMsg);
			}
		}

		public static void globalDebug(string szSupervisorid, string szFmt, params object[] paramlist)
		{
			Tag tag = new Tag(szSupervisorid);
			lock (m_GlobalLoggerLock)
			{
				string szMsg = string.Format(szFmt, paramlist);
				m_GlobalLogger._debug("{0}{1}", tag.getTag(), szMsg);
			}
		}

		public static void globalInfo(string szSupervisorid, string szFmt, params object[] paramlist)
		{
			Tag tag = new Tag(szSupervisorid);
			lock (m_GlobalLoggerLock)
			{
				string szMsg = string.Format(szFmt, paramlist);
				m_GlobalLogger._info("{0}{1}", tag.getTag(), szMsg);
			}
		}

		public static void globalWarning(string szSupervisorid, string szFmt, params object[] paramlist)
		{
			Tag tag = new Tag(szSupervisorid);
			lock (m_GlobalLoggerLock)
			{
				string szMsg = string.Format(szFmt, paramlist);
				m_GlobalLogger._warning("{0}{1}", tag.getTag(), szMsg);
			}
		}

		/// <summary>
		/// An unknown token is ignored. Otherwise the session of the mapped supervisor, if any, is
		/// removed from the registry, and the token mapping is removed in every case.
		/// </summary>
		public static void endSession(string szHttpSession)
		{
			lock (m_lock)
			{
				if (m_HttpSessions.ContainsKey(szHttpSession))
				{
					string szSupervisorId = m_HttpSessions[szHttpSession];
					MonitoringSession oSession = getSession(szSupervisorId);
					if (oSession != null)
					{
						oSession.info("{0}destroy-session |Removing audio monitoring session...", oSession.m_Tag.getTag());
						m_Sessions.Remove(szSupervisorId);
					}
					if (oSession != null)
					{
						oSession.info("{0}destroy-session |Removing http session reference... {1}", oSession.m_Tag.getTag(), szHttpSession);
					}
					m_HttpSessions.Remove(szHttpSession);
				}
			}
		}

		/// <summary>
		/// Returns the fixed text dispatcher.not.created when no Dispatcher instance exists, so
		/// responses always carry some peer name.
		/// </summary>
		public static string getPeerName()
		{
			string szPeerName = "dispatcher.not.created";
			Dispatcher oDispacther = Dispatcher.getInstance();
			if (oDispacther != null)
			{
				szPeerName = oDispacther.getPeerName();
			}
			return szPeerName;
		}

		public static bool isDispatcherCreated()
		{
			//  we need to be more flexible here...
			// we need multiple scenario:
			//  2- has ONLY cati - then audio monitoring might not be needed - is should work as is without any
			// audio monitoring
			// 1- has cati and audio monitoring, BUT the bridge service is not available.
			// in that instance, the application should allow supervisor to log in as agent if they wanted
			// 3- cati + bridget even if we cannot connect the bridge to any peer - the monitoring session is created,
			//  so not dispatcher is created. No monitoring feature will be available

			if (m_CatiOnly)
				return true; // means that is the configuration is only CATI - we have no monitioring
			//support...
			return Dispatcher.isCreated();
		}

		public static bool isMonitoringEnable()
		{
			return m_bMonitoringEnable;
		}

		/// <summary>
		/// True once Create has stored a non-zero server count.
		/// </summary>
		public static bool isServerListCreated()
		{
			bool bIsServerListCreated = true;
			if (m_iServerCount == 0)
			{
				bIsServerListCreated = false;
			}
			return bIsServerListCreated;
		}

		/// <summary>
		/// Fails with dispatchernotcreated before touching either map when no Dispatcher exists.
		/// Otherwise the status starts as success, becomes disable when monitoring is off, and is
		/// then overridden by sessionexist when the supervisor already has a session tied to
		/// another token. Even then the response is successful and the existing session is reused.
		/// Example: supervisor 42 opened on token A, then on token B: the session keeps token A,
		/// the status is sessionexist, and token B is also mapped to 42.
		/// </summary>
		public static ResponseResult createSession(string szSupervisorId, string szWorkstationId, string szHttpSession)
		{

			MonitoringSession oSession = null;
			Tag tag = new Tag(szSupervisorId);

			if (!Dispatcher.isCreated())
			{
				globalInfo(szSupervisorId, "create-session |createSession> Audio monitoring dispacher is not available. if need it make sure that there is at list one voxcobrige service available on the torrira network");
				return new ResponseResult(false, "create-session", "unknow", errorclass.dispatchernotcreated, "Session dispacher is not created. Please verify that the directory server is started or there is a voxcobridge service available on the network");
			}
			string szAudioMonitoringStatus = errorclass.createsessionsuccess;
			if (isMonitoringEnable() == false)
			{
				globalWarning(szSupervisorId, "create-session |createSession> The TCP monitoring service is not enable. Please see MonitoringTorriraBridgeServerAddress in the app.config. If empty or not defined ," +
					". the service is disable");
				szAudioMonitoringStatus = errorclass.audiodisable;
			}
			else
			{
				// we double check here if the dispacher is properly created...

				globalInfo(szSupervisorId, "create-session |createSession> The monitoring service is enable and is using peer server {0}", Dispatcher.getInstance().getPeerName());
			}
			ResponseResult oResponse;
			lock (m_lock)
			{
				if (m_Sessions.ContainsKey(szSupervisorId) == true)
				{
					// all right - session already exist for the user id...

					oSession = m_Sessions[szSupervisorId];
					if (oSession.isHttpSession(szHttpSession) == false)
					{
						szAudioMonitoringStatus = errorclass.createsessionexist;
						oSession.error("{0}create-session |createSession> Audio monitoring session for supervisor id {1} already exist. Existing session \"{2}\" -- new session {3}", oSession.getTag(), szSupervisorId, oSession.getHttpSession(), szHttpSession);
					}
					oSession.debug("{0}create-session |createSession> Audio monitoring session for supervisor id {1} already exist. Re-using session instance...", oSession.getTag(), szSupervisorId);

				}
				else
				{
					oSession = new MonitoringSession(szSupervisorId, szHttpSession);

					m_Sessions[szSupervisorId] = oSession;
					oSession.info("{0}create-session |createSession> Creating audio monitoring session -- http session: {1}", oSession.getTag(), szHttpSession);
				}
			}
			// The response is built between the two critical sections, so getPeerName does not run
			// under m_lock.
			oResponse = new ResponseResult(true, "create-session", getPeerName(), szAudioMonitoringStatus, szWorkstationId, "");

			// ok create relation between the user id and the token...

			lock (m_lock)
			{
				// A token already mapped to a different supervisor is only logged; the assignment
				// below then overwrites it with the new supervisor id.
				if (m_HttpSessions.ContainsKey(szHttpSession) == true)
				{
					string szPreviousSupervisorId = m_HttpSessions[szHttpSession];
					if (szPreviousSupervisorId != szSupervisorId)
					{
						oSession.warning("{0}create-session |createSession> Hum! Not sure what happened. Session {1} already exist but for an another user id. Existing one {2} -- new user id {3}", oSession.getTag(), szHttpSession, szPreviousSupervisorId, szSupervisorId);
					}
				}
				else
				{
					oSession.info("{0}create-session |create a relation between the supervisor and the http session {1}", oSession.getTag(), szHttpSession);
				}
				m_HttpSessions[szHttpSession] = szSupervisorId;
			}

			return oResponse;
		}

		/// <summary>
		/// Returns null when the supervisor has no session; callers must check for that.
		/// </summary>
		public static MonitoringSession getSession(string szSupervisorId)
		{

			lock (m_lock)
			{
				MonitoringSession oSession = null;
				if (m_Sessions.ContainsKey(szSupervisorId) == true)
				{
					oSession = m_Sessions[szSupervisorId];
				}
				return oSession;
			}
		}

		private bool isHttpSession(string szHttpSession)
		{
			return m_szHttpSessionToken == szHttpSession;
		}

		private string getHttpSession()
		{
			return m_szHttpSessionToken;
		}

		public static void SetMonitoringEnable(bool bEnable)
		{
			lock (m_lock)
			{
				m_bMonitoringEnable = bEnable;
			}
		}

		/// <summary>
		/// Builds the state that createSession depends on. An empty list sets m_CatiOnly and leaves
		/// monitoring disabled. Otherwise the server count is stored first, then the Dispatcher is
		/// obtained with the list and recovery timeout. Monitoring is enabled even when the
		/// Dispatcher reports it is unhealthy. An exception thrown before SetMonitoringEnable
		/// leaves monitoring disabled, but the server count stays set.
		/// </summary>
		public static void Create(CServerList Parameter, int iRecoveryConnectTimeout)
		{
			lock (m_lock)
			{
				// at this point we could have multiple scenario:
				// 1- has cati only 
				// 2- has cati +monitoring : bridge ok or ko.

				// if we have 0 record, we an conclude that is only CATI
				if (Parameter.getCount() == 0)
				{
					globalWarning("0", "Create |There is no voxcobridge server register on Torrira network. No audio monitoring available for that environment.");
					m_CatiOnly = true;

					// is equivalent to return...
				}
				else
				{
					//It looks like there is something available for monitoring.
					try
					{
						m_iServerCount = Parameter.getCount();
						Dispatcher oDispatcher = Dispatcher.getInstance(Parameter, iRecoveryConnectTimeout);
						if (oDispatcher.isHealty() == false)
						{
							globalError("init", "Create |Not able to connect to audio monitoring service -- reason: {0}", oDispatcher.getSocketError());
						}
						SetMonitoringEnable(true);
					}
					catch (Exception ex)
					{
						globalError("0", "Create |caught an exception when creating dispacher. No audio monitoring will be available -- error {0}", ex.Message);
						globalError("0", "stack | {0}", ex.StackTrace);
					}
				}
			}
		}

		//
		// issue the complete signon to the Magnascan as a remote agent
		//

		public ResponseResult CompleteSignon(string szAgentId, string szProntoId, string szRequesttimeout)
		{
			// The wait is the supplied timeout plus 3000 ms, or 60000 plus 3000 when it does not
			// parse: "45000" gives 48000 ms, and "abc" gives 63000 ms. Only a successful reply
			// records the pronto id and marks the session signed in; both paths wrap the reply in
			// the result.
			m_Logger._debug("{0}complete-signon |Trying to complete signon for supervisor '{1}' on prontoserver id {2}", m_Tag.getTag(), szAgentId, szProntoId);
			RequestParameters Request = new RequestParameters();
			Request.Set("agentid", szAgentId, false);

			int iMagnascanTime = 0;
			if (!int.TryParse(szRequesttimeout, out iMagnascanTime))
			{
				iMagnascanTime = 60000;
			}
			iMagnascanTime += 3000;
			IFrame oResponse = m_Dispatcher.Send(new CompleteSignonFrame(Request), true, iMagnascanTime);
			if (oResponse.isRequestSuccess() == false)
			{
				m_Logger._warning("{0}complete-signon |complete signon for supervisor '{1}' failed -- Reason: {2}", m_Tag.getTag(), szAgentId, oResponse.getReason());
				return new ResponseResult(szAgentId, "complete-remote-signon", getPeerName(), oResponse);
			}
			m_szCurrentProntId = szProntoId;
			m_bSignedIn = true;
			return new ResponseResult(szAgentId, "complete-remote-signon", getPeerName(), oResponse);
		}

		/// <summary>
		/// Only remote-agent-disconnected changes state. It clears m_bSignedIn, so the next
		/// getLoginState returns needtologin, while m_szCurrentProntId keeps its old value.
		/// </summary>
		public override void UnsollicitedEvent(IFrame message)
		{
			m_Logger._debug("{0}un-sollicited-event |Received the unsolicited event {1} ", m_Tag.getTag(), message.getCmdName());

			if (message.getCmdName() == "remote-agent-disconnected")
			{
				m_Logger._info("{0}un-sollicited-event |The supervisor id {1} is not online anymore... we received line disconnected event. The supervisor migth have drop is phone line", m_Tag.getTag(), message.getUserContextId());
				m_bSignedIn = false;
			}
		}

		/// <summary>
		/// Not signed in gives needtologin (3). Signed in on the same pronto id gives alreadylogin
		/// (2). Signed in elsewhere gives needtorelogin (1), or localagentrelogin (4) on a local
		/// station. For example, signed in on "2", asked for "5", local station: 4.
		/// </summary>
		public int getLoginState(string szProntoNo)
		{
			int iLoginState = needtologin;
			if (m_bSignedIn == false)
			{
				m_Logger._debug("{0}get-Login-state |Supervisor is not signed on pronto server id '{1}'. Stating procedure to log the supervisor in...", m_Tag.getTag(), szProntoNo);
				return iLoginState;
			}
			else if (m_bSignedIn == true && m_szCurrentProntId == szProntoNo)
			{
				m_Logger._debug("{0}get-Login-state |Supervisor already logged in on pronto server id '{1}'", m_Tag.getTag(), szProntoNo);
				return alreadylogin;
			}
			iLoginState = needtorelogin;
			if (m_bLocalStation)
			{
				m_Logger._warning("{0}get-Login-state |On local station adaptor, the supervisor can only monitor agent located on pronto server id {1}. The workstation id {2} is physically connected on pronto server {3} only ", m_Tag.getTag(), szProntoNo, m_szSupervisorStationId, szProntoNo);
				iLoginState = localagentrelogin;

			}
			return iLoginState;
		}

		/// <summary>
		/// Any state other than needtologin returns a canned response without contacting the
		/// server. Otherwise the supervisor id is stored, this object is registered with the
		/// Dispatcher under that id, and a LoginFrame is sent with the caller's timeout.
		/// </summary>
		public LoginResponse SupervisorLogin(SupervisorLoginParameter LoginParameters)
		{
			m_Logger._debug("{0}supervisor-login |Trying to login supervisor '{1}' on pronto server id '{2}'. The request timeout is {3}", m_Tag.getTag(), LoginParameters.m_szSupervisorId, LoginParameters.m_szProntoId, LoginParameters.m_iTimeout);

			RequestParameters Request = new RequestParameters();

			Request.Set("monitorid", LoginParameters.m_szSupervisorId, false);
			Request.Set("context", LoginParameters.m_szContext, false);
			Request.Set("signoncmd", "supervisor-signon", false);
			Request.Set("prontono", LoginParameters.m_szProntoId, false);
			Request.Set("workstationid", LoginParameters.m_szWorkstationId, false);
			Request.Set("sessionguid", LoginParameters.m_szSessionGuid, false);
			Request.Set("mode", LoginParameters.m_szMode, false);

			LoginResponse oLoginResponse = null;

			switch (getLoginState(LoginParameters.m_szProntoId))
			{
				case needtorelogin:
					oLoginResponse = new LoginResponse(true, "supervisor-signon", getPeerName(), "NEED-TO-RELOGIN", string.Format("need to open a new telephony session on Pronto Server id {0}", LoginParameters.m_szProntoId));
					oLoginResponse.m_szLoginType = "relogin";
					oLoginResponse.m_szProntoNo = LoginParameters.m_szProntoId;
					break;

				case alreadylogin:
					oLoginResponse = new LoginResponse(true, "supervisor-signon", getPeerName(), "AGENT-ALREADY-LOGIN", "You are already logged in");
					oLoginResponse.m_szLoginType = "alreadyloggedin";
					break;
				case localagentrelogin:
					oLoginResponse = new LoginResponse(true, "supervisor-signon", getPeerName(), "STATION-ADAPTOR-WRONG-LOCATION", "You can only monitor agent located on the server connected to your local station adaptor.This agent is working on a diffrent telephony server");
					oLoginResponse.m_szLoginType = "stationadaptorwronglocation";
					break;
			}

			if (oLoginResponse != null)
				return oLoginResponse;

			// register the new user id id and the unsollicted event...

			m_szSupervisorId = LoginParameters.m_szSupervisorId;
			// Registering before Send means this session is already the supervisor's event
			// notifier while the login request is pending.
			m_Dispatcher.Register(m_szSupervisorId, this); // we could receive live event from the pronto server..

			LoginFrame Frame = new LoginFrame(Request);

			IFrame oResponse = m_Dispatcher.Send(Frame, true, LoginParameters.m_iTimeout);
			if (oResponse.isRequestSuccess() == false)
			{
				m_Logger._error("{0}supervisor-login |failed to login supervisor id '{1}'... reason: '{2}'", m_Tag.getTag(), m_szSupervisorId, oResponse.getReason());
				return new LoginResponse("supervisor-signon", getPeerName(), m_szSupervisorId, oResponse);
			}

			// in some cases, we need to re-login a supervisor on magnascan if we detect that the supervisor work on arbitraty workstation,
			// if the supervisor  s local work station requiere to mage call session reservation.

			// The second note is that if the supervisor's local station is a station adaptor that need to be monmitor via specific obrdiging
			// service then we have to ask the user to go to a dedicated end point to be able to monitor agent recording on particular pronto server.

			if (oResponse is ResponseFrame)
			{
				// A remote-agent signon leaves m_bSignedIn unchanged; for that case the session is
				// marked signed in only when CompleteSignon succeeds. A local-station signon marks
				// it signed in on the requested pronto id at once. Replies that are not
				// ResponseFrame change no state.
				SupervisorSignonResponse oResponseParameters = ((ResponseFrame)oResponse).getSupervisorSignonParameters();

				if (oResponseParameters != null && oResponseParameters.isLocalStation() == false)
				{
					m_Logger._info("{0}supervisor-login |This supervisor is now logging as a remote agent.. The next step is to contact or to be contact at {1}", m_Tag.getTag(), oResponseParameters.getPhoneNumber());
				}
				else
				{
					m_bLocalStation = oResponseParameters.isLocalStation();
					m_szCurrentProntId = LoginParameters.m_szProntoId;
					m_bSignedIn = true;
					m_Logger._info("{0}supervisor-login |This supervisor is now logging as local agent on local station adaptor...", m_Tag.getTag());
				}
			}

			oLoginResponse = new LoginResponse("supervisor-signon", getPeerName(), m_szSupervisorId, oResponse);

			m_Logger._debug("SupervisorLogin> Waiting Tag is [{0}]", oLoginResponse.m_szWaitingDialogTag);

			return oLoginResponse;
		}


		public string getTag()
		{
			return m_Tag.getTag();
		}

		/// <summary>
		/// The logging wrappers silently do nothing if the logger reference is null.
		/// </summary>
		public void info(string szFmt, params object[] paramlist)
		{
			if (m_Logger == null)
				return;

			m_Logger._info(szFmt, paramlist);
		}

		public void warning(string szFmt, params object[] paramlist)
		{
			if (m_Logger == null)
				return;

			m_Logger._warning(szFmt, paramlist);
		}
		public void error(string szFmt, params object[] paramlist)
		{
			if (m_Logger == null)
				return;

			m_Logger._error(szFmt, paramlist);
		}

		public void debug(string szFmt, params object[] paramlist)
		{
			if (m_Logger == null)
				return;

			m_Logger._debug(szFmt, paramlist);
		}

		/// <summary>
		/// Waits up to 30 s for the reply. A failure is only logged, and the result wraps the reply
		/// either way, so callers read success from the returned ResponseResult.
		/// </summary>
		public ResponseResult Start(string szType, string szMonitorId, string szAgentid, string szMode)
		{
			RequestParameters Request = new RequestParameters();
			Request.Set("monitorid", szMonitorId, false);
			Request.Set("agentid", szAgentid, false);
			Request.Set("monitortype", szType, false);
			Request.Set("mode", szMode, false);

			debug("{0}start-monitoring |Starting monitoring on {1} {2}", m_Tag.getTag(), szType, szAgentid);
			IFrame oResponse = m_Dispatcher.Send(new StartMonitoringFrame(Request), true, 30000);
			if (oResponse.isRequestSuccess() == false)
			{
				error("{0}start-monitoring |Not able to monitor {1} {2}. Reason: {3}", m_Tag.getTag(), szType, szAgentid, oResponse.getReason());
			}
			return new ResponseResult(szMonitorId, "monitor-start", getPeerName(), oResponse);
		}

		/// <summary>
		/// The monitor id goes under the agentid key because StopMonitorFrame reads agent-id from
		/// that key.
		/// </summary>
		public ResponseResult Stop(string szMonitorId)
		{
			RequestParameters Request = new RequestParameters();
			Request.Set("agentid", szMonitorId, false);
			debug("{0}stop-monitoring |Stopping monitoring...", m_Tag.getTag());
			IFrame oResponse = m_Dispatcher.Send(new StopMonitorFrame(Request), true, 30000);
			if (oResponse.isRequestSuccess() == false)
			{
				error("{0}stop-monitoring |Not able to stop monitoring... Reason: {1}", m_Tag.getTag(), oResponse.getReason());
			}
			return new ResponseResult(szMonitorId, "monitor-stop", getPeerName(), oResponse);
		}

		/// <summary>
		/// Stops any monitoring first and then logs off with the reason "web session ended"; the
		/// results of both calls are discarded.
		/// </summary>
		public void End(string szSupervisorId)
		{
			Stop(szSupervisorId);
			Logoff(szSupervisorId, "web session ended");
		}

		/// <summary>
		/// When the Dispatcher has no registration for the frame's user context id, the method
		/// returns success without sending and leaves the session state as it was. Otherwise it
		/// waits up to 30 s, then clears the pronto id and signed-in flag and unregisters the
		/// supervisor whether or not the request succeeded; a null reply skips the failure warning.
		/// </summary>
		public ResponseResult Logoff(string szSupervisorId, string szReason = "agent explicitly logged off")
		{
			info("{0}sign-off |Logoff> Trying to logoff ... reason: {1}", m_Tag.getTag(), szReason);

			RequestParameters Request = new RequestParameters();
			Request.Set("agentid", szSupervisorId, false);
			Request.Set("workstationid", "", false);
			IFrame Frame = new LogoffFrame(Request);

			if (m_Dispatcher.isRegister(Frame.getUserContextId()) == false)
			{
				info("{0}sign-off |Logoff> No need to send logoff to telephony server - The supervisor is not logged in...", m_Tag.getTag());
				Frame = null;
				return new ResponseResult(true, szSupervisorId, "agent-signoff", getPeerName(), "", "");
			}
			IFrame oResponse = m_Dispatcher.Send(Frame, true, 30000);
			if (oResponse != null && oResponse.isRequestSuccess() == false)
			{
				warning("{0}sign-off |Logoff> The request logoff failed -- reason: {1}", m_Tag.getTag(), oResponse.getReason());
			}
			m_szCurrentProntId = "";
			m_bSignedIn = false;
			m_Dispatcher.UnRegister(szSupervisorId);
			return new ResponseResult(szSupervisorId, "agent-signoff", getPeerName(), oResponse);
		}
	}
}
