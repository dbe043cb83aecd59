/*
 * Keeps a process-wide registry of logged-in agents and builds the URLs and log lines that depend
 * on it. A static Hashtable maps each uint user id to an AgentJarInfo, which bundles the agent's
 * session details, the login query string and a project-assignment object. Add or Exception create
 * entries and Remove drops them. Most other methods look an agent up and forward to its assignment
 * object, doing nothing or returning a default when the agent is absent. Directory-server
 * callbacks walk the whole table and refresh matching assignments. Store access is serialized on
 * the table itself, session and URL building take a second lock, and every log call is prefixed
 * with a header built from the stored session.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Web;
using NLog;
using Torrira.Agent.UIHelper.DTO;

namespace Torrira.Agent
{
    public class AgentDataStore
    {
        /// <summary>
        /// Values written to LoginSession.RedirectQualifier by SetRedirectQualifier; NoCatiRedirect
        /// (0) is not assigned anywhere in this class.
        /// </summary>
        public const int NoCatiRedirect = 0;
        public const int CatiRedirectAgentWaitingState = 1;
        public const int CatiRedirectAgentIdleState = 2;
        public const int CatiRedirectCatiOnly = 3;
        /// <summary>
        /// Selectors for isLogLevelEnable: 1 checks the assignment logger and 2 the agent-session
        /// logger. They reuse the numbers of the redirect constants but form a separate set.
        /// </summary>
        public const int AssignmentLogger = 1;
        public const int AgentLogger = 2;

        /// <summary>
        /// Maps a boxed uint user id to an AgentJarInfo. Keys must be uint, because a boxed int
        /// with the same value does not compare equal, so a lookup with another integer type
        /// misses. The table object itself is the lock for every store read and write. Monitor
        /// locks are reentrant, so methods that already hold it can call GetAgentProjectAssignment,
        /// Get or the log helpers, which lock it again.
        /// </summary>
        private static Hashtable m_AgentStore = new Hashtable();
        /// <summary>
        /// Guards UpdateSession, BuildIntwebUrl, SetRedirectQualifier and BuildRedirectUrl, which
        /// work on the static user session rather than on the store. Inside it those methods may
        /// also take m_AgentStore through Get, GetQuery or logging, so the lock order is this lock
        /// first, then the store.
        /// </summary>
        private static object m_AgentDataStoreLock = new object();
        /// <summary>
        /// Page name returned by GetFrameLayoutDocument until SetFrameLayoutDocument replaces it
        /// with a non-empty value.
        /// </summary>
        private static string m_szFrameLayoutDocument = "FrameLayout.aspx";
        /// <summary>
        /// Log overloads that take no Logger write to m_AgentLogger; assignment-related calls pass
        /// this logger explicitly.
        /// </summary>
        private static Logger m_AssignmentLogger = LogManager.GetLogger("AgentAssignments");
        private static Logger m_AgentLogger = LogManager.GetLogger("AgentSession");

        public AgentDataStore()
        {
        }

        /// <summary>
        /// True from the moment Add or Exception stores the id until Remove drops it; no other
        /// method here removes an entry.
        /// </summary>
        public static bool isUserExist(uint iUserId)
        {
            lock (m_AgentStore)
            {
                return m_AgentStore.ContainsKey(iUserId);
            }
        }

        /// <summary>
        /// Returns null, not an empty list, when the agent has no entry, so a null result means the
        /// agent is not logged in.
        /// </summary>
        public static List<AgentAssignmentEntity> GetAssignmentsList(uint iUserId)
        {
            AgentProjectAssigments assignments = GetAgentProjectAssignment(iUserId);
            if (assignments == null)
            {
                LogWarning(m_AssignmentLogger, iUserId, "GetAssignmentsList> try to get assignment list but the agent is not found or not logged in...");
                return null;
            }
            return assignments.GetAssignmentsList();
        }

        /// <summary>
        /// Cancels only when the workflow holds at least one item; with none, nothing is cancelled
        /// or logged. The lookup and the cancel share one store lock, so Add, which takes the same
        /// lock, cannot replace the jar between them.
        /// </summary>
        public static void CancelAssignProject(uint iUserId)
        {
            lock (m_AgentStore)
            {
                AgentProjectAssigments assignments = GetAgentProjectAssignment(iUserId);
                if (assignments == null)
                {
                    LogWarning(m_AssignmentLogger, iUserId, "CancelAssignProject> We did not find project assignment for this agent...");
                    return;
                }
                if (assignments.getWorkFlowItemCount() > 0)
                {
                    assignments.CancelProjectAssignment();
                    LogWarning(m_AssignmentLogger, iUserId, "CancelAssignProject> Canceling project assignment project. Real time re-assignment will be disable because the agent press the Project button");
                }
            }
        }

        /// <summary>
        /// Removes one entity from the agent's assignments; an agent without an entry only produces
        /// a warning.
        /// </summary>
        public static void UnAssign(uint iUserId, AgentAssignmentEntity Entity)
        {
            lock (m_AgentStore)
            {
                AgentProjectAssigments assignments = GetAgentProjectAssignment(iUserId);
                if (assignments == null)
                {
                    LogWarning(m_AssignmentLogger, iUserId, "RemoveAssignment> We did not find project assignment for this agent...");
                    return;
                }
                assignments.UnAssign(Entity);
            }
        }

        public static void SetAssignmentDialog(uint iUserId, AssignmentDialog Dialog)
        {
            lock (m_AgentStore)
            {
                AgentProjectAssigments assignments = GetAgentProjectAssignment(iUserId);
                if (assignments == null)
                {
                    LogWarning(m_AssignmentLogger, iUserId, "SetAssignmentDialog> try to activate assignment but the agent is not logged in...");
                    return;
                }
                assignments.SetAssignmentDialog(Dialog);
            }
        }

        /// <summary>
        /// For an agent without an entry this logs a warning and returns true; otherwise the result
        /// is whatever SetAgentAssigmnent returns.
        /// </summary>
        public static bool ActivateAssignment(uint iUserId)
        {
            lock (m_AgentStore)
            {
                AgentProjectAssigments assignments = GetAgentProjectAssignment(iUserId);
                if (assignments == null)
                {
                    LogWarning(m_AssignmentLogger, iUserId, "ActivateAssigment> try to activate assignment but the agent is not logged in...");
                    return true;
                }
                return assignments.SetAgentAssigmnent();
            }
        }

        /// <summary>
        /// For an unknown agent, returns the caller's own Assignment object. Otherwise it returns a
        /// new copy made by the copy constructor. The copy is overwritten from the current entity,
        /// the login session and the stored dialog only when isAssignmentChanged, given the CATI
        /// and Pronto module ids, returns true. In that case the result is also traced to the
        /// assignment logger.
        /// </summary>
        public static ProjectAssignment GetNewAssignment(ProjectAssignment Assignment, UserSession.LoginSession loginSession)
        {
            AgentProjectAssigments assignments = GetAgentProjectAssignment(Assignment.m_iUserId);
            if (assignments == null)
            {
                LogWarning(m_AssignmentLogger, Assignment.m_iUserId, "AgentJar.GetNewAssignment> Agent not found when trying to get new assignment. No change");
                return Assignment;
            }
            ProjectAssignment newAssignment = new ProjectAssignment(Assignment);
            if (assignments.isAssignmentChanged(Assignment.m_iCatiModuleId, Assignment.m_iProntoModuleId))
            {
                LogInfo(m_AssignmentLogger, Assignment.m_iUserId, "AgentJar.GetNewAssignment> The agent will be switch to project: {0}", assignments.getAssignmentInfo("no assignment found"));
                AgentAssignmentEntity entity = assignments.GetAgentAssigmnent();
                newAssignment.Set(entity, loginSession, assignments.GetAssignmentDialog());
                newAssignment._trace(m_AssignmentLogger);
            }
            return newAssignment;
        }

        /// <summary>
        /// Copies module names from the current assignment entity, but only into names that are
        /// already non-empty; an empty CATI or Pronto name stays empty. Returns silently when the
        /// agent or its entity is missing.
        /// </summary>
        public static void InitializeProjectAssignment(ProjectAssignment Assignment)
        {
            AgentProjectAssigments assignments = GetAgentProjectAssignment(Assignment.m_iUserId);
            if (assignments == null)
            {
                return;
            }
            AgentAssignmentEntity entity = assignments.GetAgentAssigmnent();
            if (entity == null)
            {
                return;
            }
            if (Assignment.m_szCatiName.Length != 0)
            {
                Assignment.m_szCatiName = entity.CatiModuleName;
            }
            if (Assignment.m_szProntoName.Length != 0)
            {
                Assignment.m_szProntoName = entity.ProntoModuleName;
            }
        }

        /// <summary>
        /// Gives the same result as IsWorkflowChanged below, but also logs a warning for an agent
        /// without an entry. Both return false for an unknown agent.
        /// </summary>
        public static bool isWorkflowChanged(uint iUserId)
        {
            AgentProjectAssigments assignments = GetAgentProjectAssignment(iUserId);
            if (assignments == null)
            {
                LogWarning(m_AssignmentLogger, iUserId, "AgentJar.isWorkflowChanged> verifiy if the agent assignment changed but the agent is not found...by default no change");
                return false;
            }
            return assignments.isWorkFlowChanged();
        }

        public static bool IsWorkflowChanged(uint iUserId)
        {
            bool changed = false;
            AgentProjectAssigments assignments = GetAgentProjectAssignment(iUserId);
            if (assignments != null)
            {
                changed = assignments.isWorkFlowChanged();
            }
            return changed;
        }

        /// <summary>
        /// Logs and records the error only for a known agent; an unknown agent is ignored without a
        /// log line.
        /// </summary>
        public static void SetAssignmentNoRightError(uint iUserId)
        {
            AgentProjectAssigments assignments = GetAgentProjectAssignment(iUserId);
            if (assignments == null)
            {
                return;
            }
            LogWarning(m_AssignmentLogger, iUserId, "AgentJar.SetAssignmentNoRightError> The agent has been assigned to a group of project but he has no rigths");
            assignments.SetNoRightError();
        }

        /// <summary>
        /// Null both for an unknown agent and for a jar whose query string has not been set by
        /// UpdateQueryString yet.
        /// </summary>
        public static AgentLoginQueryString GetQuery(uint iUserId)
        {
            AgentJarInfo jar = Get(iUserId);
            if (jar == null)
            {
                return null;
            }
            return jar.GetQueryString();
        }

        public static AssigmentErrorClass getAssigmentError(uint iUserId)
        {
            AgentProjectAssigments assignments = GetAgentProjectAssignment(iUserId);
            if (assignments == null)
            {
                LogWarning(m_AssignmentLogger, iUserId, "AgentJar.getAssigmentError> asking for assignment error but the agent is not logged in... not normal");
                return null;
            }
            return assignments.getAssignmentError();
        }

        /// <summary>
        /// Refreshes outside the store lock and silently ignores unknown agents.
        /// </summary>
        public static void RefreshAssignment(uint iUserId)
        {
            AgentProjectAssigments assignments = GetAgentProjectAssignment(iUserId);
            if (assignments != null)
            {
                assignments.Refresh();
            }
        }

        /// <summary>
        /// Handles a directory-server state event. Every stored agent whose assignments report the
        /// event's object id as an assigned module gets a refresh. The loop enumerates the
        /// Hashtable under the store lock, so nothing called inside it may add or remove store
        /// entries, or the enumeration throws InvalidOperationException.
        /// </summary>
        public static void onStateChange(DirectoryServer.Event EventDescription, DirectoryServer.DirSrvCDLL.ItemState state)
        {
            lock (m_AgentStore)
            {
                foreach (DictionaryEntry entry in m_AgentStore)
                {
                    AgentJarInfo jar = (AgentJarInfo)entry.Value;
                    AgentProjectAssigments assignments = jar.GetAgentProjectAssignments();
                    if (assignments != null && assignments.isModuleAssignedOnStateChange(EventDescription.ObjectId))
                    {
                        LogInfo(jar.m_AgentSession.m_iUserId, "onStateChange> Refreshing assignment on state change for module id {0} -- state {1}", EventDescription.ObjectId, assignments.getStateName(state, "unknown"));
                        assignments.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes each agent whose assignments include the workflow and returns how many were
        /// refreshed. For example, three stored agents of which two have the workflow assigned give
        /// 2, and an empty store gives 0. The first debug line uses id 0, so it carries the
        /// "no-agent| " header.
        /// </summary>
        public static int OnUpdateWorkflow(uint iWorkFlowId)
        {
            int refreshedCount = 0;
            lock (m_AgentStore)
            {
                LogDebug(0u, "Looking for users assignment");
                foreach (DictionaryEntry entry in m_AgentStore)
                {
                    AgentJarInfo jar = (AgentJarInfo)entry.Value;
                    AgentProjectAssigments assignments = jar.GetAgentProjectAssignments();
                    if (assignments != null && assignments.isWorkFlowAssigned(iWorkFlowId))
                    {
                        LogTrace(jar.m_AgentSession.m_iUserId, "OnUpdateWorkflow> His assignment will be reloaded and refreshed...");
                        assignments.Refresh();
                        refreshedCount++;
                    }
                }
            }
            return refreshedCount;
        }

        /// <summary>
        /// Each modification carries a user id in Name and a workflow id in Value, both parsed as
        /// uint. A refresh happens only when that agent is logged in and the new workflow is not
        /// already assigned to it; unknown agents are skipped silently.
        /// </summary>
        public static void OnUpdateUserAssignment(List<DirectoryServer.Modification> userList)
        {
            lock (m_AgentStore)
            {
                // One try surrounds the whole loop, so an exception from any modification stops
                // the remaining ones and is logged only at info level.
                try
                {
                    foreach (DirectoryServer.Modification modification in userList)
                    {
                        uint workflowId = 0u;
                        uint userId = 0u;
                        // A failed TryParse leaves userId at 0, so this warning gets the
                        // "no-agent| " header. For example, Name "abc" logs a warning and the loop
                        // moves on to the next modification.
                        if (!uint.TryParse(modification.Name, out userId))
                        {
                            LogWarning(userId, "OnUpdateUserAssignment> Parsing user id failed -- Bad format \"{0}\" -- Not able to refresh assignment", modification.Name);
                        }
                        else if (!uint.TryParse(modification.Value, out workflowId))
                        {
                            // Here userId parsed, so the warning carries that agent's header when
                            // the agent is stored.
                            LogWarning(userId, "OnUpdateUserAssignment> Not able to parse workflow id  -- bad format \"{0}\". Ignore workflow refresh", modification.Value);
                        }
                        else
                        {
                            AgentProjectAssigments assignments = GetAgentProjectAssignment(userId);
                            if (assignments != null && !assignments.isWorkFlowAssigned(workflowId))
                            {
                                LogInfo(userId, "OnUpdateUserAssignment> Worflow id change from {0} to workflow id {1}. The assignment will be actived at the end of his active call or on a next wait button press", assignments.getWorkflowInfo("0"), workflowId);
                                assignments.Refresh();
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    LogInfo(0u, "OnUpdateUserAssignment>Not able to update project assignment -- caugth an exception: {0}", ex.Message);
                }
            }
        }

        /// <summary>
        /// Reads the entity under the store lock. Returns null for an unknown agent (logged at
        /// info); otherwise returns whatever GetAgentAssigmnent returns.
        /// </summary>
        public static AgentAssignmentEntity GetAssignment(uint iUserId)
        {
            AgentAssignmentEntity entity = null;
            lock (m_AgentStore)
            {
                AgentProjectAssigments assignments = GetAgentProjectAssignment(iUserId);
                if (assignments == null)
                {
                    LogInfo(m_AssignmentLogger, iUserId, "Agentjar.GetAssignment> There is not assigment available because the agent is not logged in");
                    return entity;
                }
                entity = assignments.GetAgentAssigmnent();
            }
            return entity;
        }

        /// <summary>
        /// For an agent without an entry, the entity is logged and discarded; nothing in this class
        /// keeps it for a later login.
        /// </summary>
        public static void AddAssignment(AgentAssignmentEntity Assignment)
        {
            lock (m_AgentStore)
            {
                AgentProjectAssigments assignments = GetAgentProjectAssignment(Assignment.AgentId);
                if (assignments == null)
                {
                    LogInfo(m_AssignmentLogger, Assignment.AgentId, "Agentjar.AddAssignment> agent is not logged in. Skipping assignment and wait for agent to log in  -- {0}", Assignment.AssignmentInfo);
                    return;
                }
                LogDebug(m_AssignmentLogger, Assignment.AgentId, "Agentjar.AddAssignment> adding assignment -- {0}", Assignment.AssignmentInfo);
                assignments.AddAssignment(Assignment);
            }
        }

        /// <summary>
        /// List form of AddAssignment keyed by iAgentId; the list is handed to the assignment
        /// object as is, under the store lock.
        /// </summary>
        public static void AddAssignments(uint iAgentId, List<AgentAssignmentEntity> agentAssignments)
        {
            lock (m_AgentStore)
            {
                AgentProjectAssigments assignments = GetAgentProjectAssignment(iAgentId);
                if (assignments == null)
                {
                    LogInfo(m_AssignmentLogger, iAgentId, "Agentjar.AddAssignments> Skipping assigment because the agent is not logged in...");
                    return;
                }
                LogDebug(m_AssignmentLogger, iAgentId, "Agentjar.AddAssignments> adding assignments...");
                assignments.AddAssignments(agentAssignments);
            }
        }

        /// <summary>
        /// An empty string leaves the current document name unchanged.
        /// </summary>
        public static void SetFrameLayoutDocument(string szFrameLayoutDocument)
        {
            if (szFrameLayoutDocument.Length != 0)
            {
                m_szFrameLayoutDocument = szFrameLayoutDocument;
            }
        }

        public static string GetFrameLayoutDocument()
        {
            return m_szFrameLayoutDocument;
        }

        /// <summary>
        /// Copies login details from the stored query string of the static session's user into
        /// UserSession: station name, redirect and remote flags, phone, session id, the auto-login
        /// flags and the raw login URL. Returns false and changes nothing when that user has no
        /// entry. DontSignOff is set to false only when the query string is a redirect; otherwise
        /// it keeps its value.
        /// </summary>
        public static bool UpdateSession()
        {
            lock (m_AgentDataStoreLock)
            {
                AgentJarInfo jar = Get(UserSession.UsrSession.loginSession.UserId);
                if (jar == null)
                {
                    return false;
                }
                AgentLoginQueryString queryString = jar.GetQueryString();
                UserSession.UsrSession.loginSession.WorkStationName = queryString.m_szStationName;
                UserSession.UsrSession.ServerSession.Redirected = queryString.isRedirect();
                UserSession.UsrSession.loginSession.RemoteAgent = queryString.m_bRemote;
                if (queryString.isRedirect())
                {
                    UserSession.UsrSession.ServerSession.DontSignOff = false;
                }
                UserSession.UsrSession.loginSession.WorkStationPhoneNo = queryString.m_szWorkStationPhone;
                UserSession.UsrSession.ServerSession.LoginSessionId = jar.m_AgentSession.m_szSessionId;
                UserSession.UsrSession.loginSession.AllowSwitchProject = queryString.m_bAutoLogin;
                UserSession.UsrSession.loginSession.AllowSwitchProjectFromUrl = queryString.m_bAutoLoginFromUrl;
                UserSession.UsrSession.loginSession.rawLoginUrl = queryString.m_szLoginRawUrl;
            }
            return true;
        }

        /// <summary>
        /// Returns "no-agent| " for user 0 and for any id without an entry; otherwise returns the
        /// stored session's padded header.
        /// </summary>
        public static string getLogHeader(uint iUserId)
        {
            string header = string.Empty;
            lock (m_AgentStore)
            {
                header = "no-agent| ";
                if (iUserId == 0u)
                {
                    return header;
                }
                AgentJarInfo jar = Get(iUserId);
                if (jar != null)
                {
                    header = jar.m_AgentSession.getLogHeader();
                }
            }
            return header;
        }

        /// <summary>
        /// Registers a login. A first login stores a new jar. A repeat login for the same id
        /// carries the old session's current intweb URL and GUID into the new session's previous
        /// fields, then replaces the jar. The old query string and assignments are discarded, and
        /// the new jar starts with no query string and a fresh assignment object.
        /// </summary>
        public static void Add(AgentSessionInfo AgentSession)
        {
            lock (m_AgentStore)
            {
                if (!m_AgentStore.ContainsKey(AgentSession.m_iUserId))
                {
                    m_AgentStore.Add(AgentSession.m_iUserId, new AgentJarInfo(AgentSession));
                    return;
                }
                AgentJarInfo previous = (AgentJarInfo)m_AgentStore[AgentSession.m_iUserId];
                AgentSession.SetPreviousIntwebSessionParameters(previous.m_AgentSession);
                m_AgentStore[AgentSession.m_iUserId] = new AgentJarInfo(AgentSession);
            }
        }

        /// <summary>
        /// Stores the session whether or not the id exists, replacing any jar without carrying
        /// previous intweb parameters over, unlike Add. Exceptions raised while updating the store
        /// are logged as errors instead of propagating.
        /// </summary>
        public static void Exception(AgentSessionInfo AgentSession)
        {
            uint userId = AgentSession.m_iUserId;
            try
            {
                lock (m_AgentStore)
                {
                    if (m_AgentStore.ContainsKey(userId))
                    {
                        m_AgentStore[userId] = new AgentJarInfo(AgentSession);
                    }
                    else
                    {
                        m_AgentStore.Add(userId, new AgentJarInfo(AgentSession));
                    }
                }
            }
            catch (System.Exception ex)
            {
                LogError(m_AgentLogger, userId, "Agentjar.Exception>, UserId {0} - Got exception: {1}", userId, ex.Message);
            }
        }

        /// <summary>
        /// Does nothing when the agent is unknown or its workflow count is below one; only a count
        /// of at least one clears the assignment cache.
        /// </summary>
        public static void RemoveAssignments(uint iUserId)
        {
            lock (m_AgentStore)
            {
                AgentProjectAssigments assignments = GetAgentProjectAssignment(iUserId);
                if (assignments == null || assignments.getWorkFlowItemCount() < 1)
                {
                    return;
                }
                LogInfo(m_AssignmentLogger, iUserId, "Agentjar.RemoveAssignments> removing assigment cache...");
                assignments.RemoveAssignments();
            }
        }

        /// <summary>
        /// Logger-less overloads such as this one write to the agent-session logger.
        /// </summary>
        public static void LogDebug(uint iUserId, string szMessage, params object[] args)
        {
            LogDebug(m_AgentLogger, iUserId, szMessage, args);
        }

        public static void LogTrace(uint iUserId, string szMessage, params object[] args)
        {
            LogTrace(m_AgentLogger, iUserId, szMessage, args);
        }

        /// <summary>
        /// Each level helper checks the logger and its level first, so a disabled level costs no
        /// header lookup or formatting. When the level is enabled, the helper formats szMessage
        /// with args through string.Format, where mismatched braces throw FormatException, and
        /// writes the header followed by the message. Building the header takes the store lock.
        /// </summary>
        public static void LogTrace(Logger Logger, uint iUserId, string szMessage, params object[] args)
        {
            if (Logger == null || !Logger.IsTraceEnabled)
            {
                return;
            }
            string header = getLogHeader(iUserId);
            string message = string.Format(szMessage, args);
            Logger.Trace("{0}{1}", header, message);
        }

        public static void LogDebug(Logger Logger, uint iUserId, string szMessage, params object[] args)
        {
            if (Logger == null || !Logger.IsDebugEnabled)
            {
                return;
            }
            string header = getLogHeader(iUserId);
            string message = string.Format(szMessage, args);
            Logger.Debug("{0}{1}", header, message);
        }

        public static void LogWarning(uint iUserId, string szMessage, params object[] args)
        {
            LogWarning(m_AgentLogger, iUserId, szMessage, args);
        }

        public static void LogWarning(Logger Logger, uint iUserId, string szMessage, params object[] args)
        {
            if (Logger == null || !Logger.IsWarnEnabled)
            {
                return;
            }
            string header = getLogHeader(iUserId);
            string message = string.Format(szMessage, args);
            Logger.Warn("{0}{1}", header, message);
        }

        public static void LogError(uint iUserId, string szMessage, params object[] args)
        {
            LogError(m_AgentLogger, iUserId, szMessage, args);
        }

        public static void LogError(Logger Logger, uint iUserId, string szMessage, params object[] args)
        {
            if (Logger == null || !Logger.IsErrorEnabled)
            {
                return;
            }
            string header = getLogHeader(iUserId);
            string message = string.Format(szMessage, args);
            Logger.Error("{0}{1}", header, message);
        }

        /// <summary>
        /// Picks a logger by the AssignmentLogger or AgentLogger constant, defaulting to the agent
        /// logger. Any other value, for example 0 or 3, returns false without checking a logger.
        /// </summary>
        public static bool isLogLevelEnable(LogLevel logLevel, int iLogger = AgentLogger)
        {
            bool enabled = false;
            if (iLogger == AssignmentLogger)
            {
                enabled = m_AssignmentLogger.IsEnabled(logLevel);
            }
            else if (iLogger == AgentLogger)
            {
                enabled = m_AgentLogger.IsEnabled(logLevel);
            }
            return enabled;
        }

        public static void LogInfo(uint iUserId, string szMessage, params object[] args)
        {
            LogInfo(m_AgentLogger, iUserId, szMessage, args);
        }

        public static void LogInfo(Logger Logger, uint iUserId, string szMessage, params object[] args)
        {
            if (Logger == null || !Logger.IsInfoEnabled)
            {
                return;
            }
            string header = getLogHeader(iUserId);
            string message = string.Format(szMessage, args);
            Logger.Info("{0}{1}", header, message);
        }

        /// <summary>
        /// Does nothing for an unknown agent. A null QueryString is logged with an empty raw URL
        /// and stored as null, after which GetQuery returns null and isAutoLogin returns false. The
        /// jar is updated outside the store lock.
        /// </summary>
        public static void UpdateQueryString(uint iUserId, AgentLoginQueryString QueryString)
        {
            AgentJarInfo jar = Get(iUserId);
            if (jar == null)
            {
                return;
            }
            string rawUrl = QueryString != null ? QueryString.m_szLoginRawUrl : "";
            LogInfo(iUserId, "UpdateQueryString> updating query string to {0}", rawUrl);
            jar.Update(QueryString);
        }

        /// <summary>
        /// Returns the assignment object held by the agent's jar itself, so calls on it act on the
        /// stored agent, or null when the id has no entry. The wrappers above use this null to
        /// detect an agent that is not logged in.
        /// </summary>
        public static AgentProjectAssigments GetAgentProjectAssignment(uint iUserId)
        {
            lock (m_AgentStore)
            {
                if (!m_AgentStore.ContainsKey(iUserId))
                {
                    return null;
                }
                return ((AgentJarInfo)m_AgentStore[iUserId]).GetAgentProjectAssignments();
            }
        }

        /// <summary>
        /// Returns the stored session object itself, or null for an unknown id.
        /// </summary>
        public static AgentSessionInfo GetAgentSession(uint iUserId)
        {
            lock (m_AgentStore)
            {
                if (!m_AgentStore.ContainsKey(iUserId))
                {
                    return null;
                }
                return ((AgentJarInfo)m_AgentStore[iUserId]).m_AgentSession;
            }
        }

        /// <summary>
        /// This helper and the next two return a default for an unknown agent (false, 0 and false)
        /// without logging.
        /// </summary>
        public static bool isWorkFlowSet(uint iUserId)
        {
            bool isSet = false;
            AgentProjectAssigments assignments = GetAgentProjectAssignment(iUserId);
            if (assignments != null)
            {
                isSet = assignments.isWorkflowSet();
            }
            return isSet;
        }

        public static int getWorkflowItemCount(uint iUserId)
        {
            int count = 0;
            AgentProjectAssigments assignments = GetAgentProjectAssignment(iUserId);
            if (assignments != null)
            {
                count = assignments.getWorkFlowItemCount();
            }
            return count;
        }

        /// <summary>
        /// True only when the agent is known and GetAgentAssigmnent returns a non-null entity.
        /// </summary>
        public static bool isWorkFlowItemAssigned(uint iUserId)
        {
            bool assigned = false;
            AgentProjectAssigments assignments = GetAgentProjectAssignment(iUserId);
            if (assignments != null && assignments.GetAgentAssigmnent() != null)
            {
                assigned = true;
            }
            return assigned;
        }

        /// <summary>
        /// ContainsKey and the indexer run under one lock, so the entry cannot be removed between
        /// them; callers use the returned jar after the lock is released.
        /// </summary>
        public static AgentJarInfo Get(uint iUserId)
        {
            lock (m_AgentStore)
            {
                AgentJarInfo jar = null;
                if (m_AgentStore.ContainsKey(iUserId))
                {
                    jar = (AgentJarInfo)m_AgentStore[iUserId];
                }
                return jar;
            }
        }

        /// <summary>
        /// True when the stored query string requests auto-login or carries credentials; false for
        /// an unknown agent or a missing query string.
        /// </summary>
        public static bool isAutoLogin(uint iUserId)
        {
            AgentJarInfo jar = Get(iUserId);
            if (jar == null)
            {
                return false;
            }
            AgentLoginQueryString queryString = jar.GetQueryString();
            if (queryString == null)
            {
                return false;
            }
            return queryString.isAutoLogin() || queryString.isCredentialPresent();
        }

        /// <summary>
        /// Builds the first intweb URL: the CATI base URL with its authority replaced, then a fixed
        /// query (imode=3, iaction=18) and parameters from loginParameter, session and the static
        /// UserSession. Several checks read UserSession.UsrSession.loginSession instead of
        /// loginParameter, so the output depends on both describing the login being built.
        /// </summary>
        public static string BuildIntwebUrl(string baseCatiUrl, UserSession.LoginSession loginParameter, UserSession.CurrentSession session, HttpRequest request)
        {
            string url = baseCatiUrl;
            uint userId = loginParameter.UserId;
            lock (m_AgentDataStoreLock)
            {
                // With an empty base URL and ProntoType 7, the configured InboundWaitPage (default
                // InboundWaitPageDefault.htm) is returned as is, with no parameters. An empty base
                // URL with any other type reaches new Uri below, which throws UriFormatException.
                if (url.Length == 0 && loginParameter.ProntoType == 7u)
                {
                    string waitPage = ((Torrira.Service.IConfiguration)Torrira.Service.ConfigService.Instance).GetString("InboundWaitPage", "InboundWaitPageDefault.htm");
                    LogDebug(userId, "CallFirstIntWeb.Page_Load> Login to torrira.agent in blend mode without associated project -- {0}", waitPage);
                    return waitPage;
                }

                Uri baseUri = new Uri(url);
                // PublicWebServerAddress is kept only when its text before the first colon equals
                // the request host, compared case-insensitively. For example, a setting of
                // "name:8443" with request host "NAME" is kept and becomes the authority, while
                // any other host drops it.
                string publicAddress = ((Torrira.Service.IConfiguration)Torrira.Service.ConfigService.Instance).GetString("PublicWebServerAddress", "");
                if (!string.IsNullOrEmpty(publicAddress))
                {
                    string[] parts = publicAddress.Split(':');
                    if (parts.Length != 0)
                    {
                        if (string.Compare(parts[0], request.Url.Host, true) != 0)
                        {
                            publicAddress = null;
                        }
                    }
                    else
                    {
                        publicAddress = null;
                    }
                }

                // Without a kept public address, the base authority is replaced by the request's
                // own host and port. For example, a request to host web on port 8080 turns an
                // authority of "cati:80" into "web:8080".
                if (string.IsNullOrEmpty(publicAddress))
                {
                    url = url.Replace(baseUri.Authority, string.Format("{0}:{1}", request.Url.Host, request.Url.Port));
                }
                else
                {
                    url = url.Replace(baseUri.Authority, publicAddress);
                }

                // sessionguid, project and intgroup come from the session GUID, the CATI module id
                // and the preview group number. AssociatedProject is added only when the static
                // session has ProntoType 7 and a non-zero CATI module id.
                url += string.Format("?imode=3&iaction=18&sessionguid={0}&project={1}&intgroup={2}", session.DirSrvSessionGuid, loginParameter.CatiModuleId, loginParameter.PreviewGroupNo);
                if (UserSession.UsrSession.loginSession.ProntoType == 7u && UserSession.UsrSession.loginSession.CatiModuleId != 0u)
                {
                    url = url + "&AssociatedProject=" + UserSession.UsrSession.loginSession.CatiModuleId.ToString();
                }
                url += string.Format("&Workstationid={0}", UserSession.UsrSession.loginSession.WorkStationId);

                // msiline is the workstation id when UseWorkstationNo is on and that id is
                // positive. Otherwise it is the station number, passed as the default to the
                // stored query string's Get for "station". With no stored query string, the
                // station number is used and a warning is logged.
                string msiLine = "";
                if (((Torrira.Service.IConfiguration)Torrira.Service.ConfigService.Instance).GetBoolean("UseWorkstationNo", false) && UserSession.UsrSession.loginSession.WorkStationId > 0u)
                {
                    msiLine = string.Format("{0}", UserSession.UsrSession.loginSession.WorkStationId);
                }
                else
                {
                    msiLine = string.Format("{0}", UserSession.UsrSession.loginSession.StationNo);
                    AgentLoginQueryString queryString = GetQuery(loginParameter.UserId);
                    if (queryString != null)
                    {
                        msiLine = queryString.Get("station", msiLine);
                    }
                    else
                    {
                        LogWarning(loginParameter.UserId, "CallFirstIntWeb.Page_Load> No query string.Using msi-line {0}", msiLine);
                    }
                }
                url += string.Format("&msiline={0}", msiLine);

                // ProntoPageType is loginParameter.ProntoType. AssProntoType is used instead when
                // the static session has ProntoType 7 and loginParameter has a non-zero CATI
                // module id.
                string pageType = string.Format("&ProntoPageType={0}", loginParameter.ProntoType);
                if (UserSession.UsrSession.loginSession.ProntoType == 7u && loginParameter.CatiModuleId != 0u)
                {
                    pageType = string.Format("&ProntoPageType={0}", loginParameter.AssProntoType);
                }
                url += pageType;

                // Extension type, agent phone and telephony server are appended only when
                // non-empty, and the Pronto project id only when non-zero.
                if (session.ExtType.Length > 0)
                {
                    url += string.Format("&ExtensionType={0}", session.ExtType);
                }
                if (session.ExtPhone.Length > 0)
                {
                    url += string.Format("&AgentPhoneNumber={0}", session.ExtPhone);
                }
                if (session.Dialer.Length > 0)
                {
                    url += string.Format("&TelephonyServerId={0}", session.Dialer);
                }
                if (loginParameter.ProntoModuleId != 0u)
                {
                    url += string.Format("&Prontoprojectid={0}", loginParameter.ProntoModuleId);
                }
            }
            return url;
        }

        /// <summary>
        /// Chooses one qualifier in priority order. A CATI-only assignment (m_bCatiOnly or
        /// m_iProntoModuleType 3) gets CatiRedirectCatiOnly. Otherwise, a reassigned Pronto or
        /// telephony server on an automatic module that is not at its last call gets
        /// CatiRedirectAgentWaitingState. Everything else gets CatiRedirectAgentIdleState; for
        /// example, a reassigned automatic module with m_bLastCall true falls through to idle.
        /// </summary>
        public static void SetRedirectQualifier(ProjectAssignment assignment, UserSession.LoginSession session)
        {
            lock (m_AgentDataStoreLock)
            {
                if (assignment.m_bCatiOnly || assignment.m_iProntoModuleType == 3)
                {
                    LogInfo(m_AssignmentLogger, assignment.m_iUserId, "SetRedirectQualifier> Redirecting agent assignment ( cati only project ) to {0} -- cati module name {1}", assignment.m_CatiProperties.m_CatiUrl, assignment.m_szCatiName);
                    session.RedirectQualifier = CatiRedirectCatiOnly;
                    return;
                }
                if ((assignment.m_bProntoReassigned || assignment.m_bTelephonyServerReassigned) && assignment.isAutomaticModule() && !assignment.m_bLastCall)
                {
                    session.RedirectQualifier = CatiRedirectAgentWaitingState;
                    LogInfo(m_AssignmentLogger, assignment.m_iUserId, "SetRedirectQualifier> Redirecting agent assignment to {0} -- pronto module name {1} -- cati module name {2}. The agent will be place in wait state", assignment.m_CatiProperties.m_CatiUrl, assignment.m_szProntoName, assignment.m_szCatiName);
                    return;
                }
                session.RedirectQualifier = CatiRedirectAgentIdleState;
                LogInfo(m_AssignmentLogger, assignment.m_iUserId, "SetRedirectQualifier> Redirecting agent assignment to {0} -- pronto module name {1} -- cati module name {2}. The agent will be place in idle state \"{3}\"", assignment.m_CatiProperties.m_CatiUrl, assignment.m_szProntoName, assignment.m_szCatiName, session.RedirectQualifier);
            }
        }

        /// <summary>
        /// Returns an empty string, after a warning, for a null or empty Url. Otherwise the static
        /// login session is serialized with protobuf-net, Base64-encoded and URL-encoded into a
        /// usrsess parameter on Login.aspx under the current application path.
        /// </summary>
        public static string BuildRedirectUrl(string Url, UserSession.LoginSession session)
        {
            if (string.IsNullOrEmpty(Url))
            {
                LogWarning(session.UserId, "BuildRedirectUrl> Redirect will not be possible to cati module id \"{0}.{1}\"", session.CatiModuleName, session.CatiModuleId);
                return string.Empty;
            }

            string redirectUrl;
            lock (m_AgentDataStoreLock)
            {
                byte[] serialized;
                using (MemoryStream stream = new MemoryStream())
                {
                    ProtoBuf.Serializer.Serialize(stream, UserSession.UsrSession.loginSession);
                    serialized = stream.ToArray();
                }
                string encoded = Convert.ToBase64String(serialized);
                string query = "?usrsess=" + HttpContext.Current.Server.UrlEncode(encoded);

                // Cutting AbsolutePath out of AbsoluteUri leaves the scheme and authority. For
                // example, a path of "/x/page.aspx" is removed, and ApplicationPath "/app" then
                // gives ".../app/Login.aspx?usrsess=...". Needs a current HttpContext.
                Uri uri = new Uri(Url);
                Url = uri.AbsoluteUri.Replace(uri.AbsolutePath, "");
                Url += HttpContext.Current.Request.ApplicationPath;
                redirectUrl = Url + "/Login.aspx" + query;
            }
            return redirectUrl;
        }

        /// <summary>
        /// Drops the whole jar, including its query string and assignments; an unknown id is
        /// ignored.
        /// </summary>
        public static void Remove(uint iUserId)
        {
            lock (m_AgentStore)
            {
                if (m_AgentStore.ContainsKey(iUserId))
                {
                    m_AgentStore.Remove(iUserId);
                }
            }
        }

        public class AgentSessionInfo
        {
            public uint m_iUserId;
            public string m_szPreviousIntwebUrl = string.Empty;
            public string m_szPreviousSessionGuid = string.Empty;
            public string m_szCurrentIntwebUrl = string.Empty;
            public string m_szCurrentSessionGuid = string.Empty;
            public string m_szIpAddress = "0.0.0.0";
            public string m_szSessionId = string.Empty;
            public string m_szContext = string.Empty;
            public string m_szUserName = string.Empty;

            /// <summary>
            /// The IP arrives as an object and is stored through ToString; null keeps the default.
            /// </summary>
            public AgentSessionInfo(uint iUserId, string szUserName, string szContext, object szIpAddress, string szSessionId)
            {
                if (szIpAddress != null)
                {
                    m_szIpAddress = szIpAddress.ToString();
                }
                m_szSessionId = szSessionId;
                m_iUserId = iUserId;
                m_szContext = szContext;
                m_szUserName = szUserName;
            }

            /// <summary>
            /// True once Add has copied a non-empty session GUID from an earlier login of the same
            /// id.
            /// </summary>
            public bool isPreviousSession(AgentSessionInfo Session)
            {
                return m_szPreviousSessionGuid.Length > 0;
            }

            /// <summary>
            /// Moves the old session's current URL and GUID into this session's previous fields;
            /// Add calls this on a repeat login.
            /// </summary>
            public void SetPreviousIntwebSessionParameters(AgentSessionInfo Session)
            {
                m_szPreviousIntwebUrl = Session.m_szCurrentIntwebUrl;
                m_szPreviousSessionGuid = Session.m_szCurrentSessionGuid;
            }

            public string getLogHeader()
            {
                return string.Format("Agent:{0,-10}| Id:{1,-5}| ip:{2,-15}| SessionId:{3}| ", m_szUserName, m_iUserId, m_szIpAddress, m_szSessionId);
            }
        }

        /// <summary>
        /// One stored agent: its session, the latest login query string (null until Update is
        /// called) and an assignment object created with the jar, so replacing a jar in the store
        /// also starts with empty assignments.
        /// </summary>
        public class AgentJarInfo
        {
            public AgentSessionInfo m_AgentSession;
            private AgentLoginQueryString m_QueryString;
            private AgentProjectAssigments m_AgentProjectAssignments = new AgentProjectAssigments();

            public AgentJarInfo(AgentSessionInfo AgentjarSession)
            {
                m_AgentSession = AgentjarSession;
            }

            public AgentProjectAssigments GetAgentProjectAssignments()
            {
                return m_AgentProjectAssignments;
            }

            public AgentLoginQueryString GetQueryString()
            {
                return m_QueryString;
            }

            public string GetLoginUrl()
            {
                return m_QueryString.m_szLoginRawUrl;
            }

            public void Update(AgentLoginQueryString QuerryString)
            {
                m_QueryString = QuerryString;
            }

            /// <summary>
            /// Case-insensitive comparison against the stored IP; null or empty input gives false.
            /// </summary>
            public bool isIpAddress(string szIpAddress)
            {
                if (string.IsNullOrEmpty(szIpAddress))
                {
                    return false;
                }
                return string.Compare(m_AgentSession.m_szIpAddress, szIpAddress, true) == 0;
            }
        }
    }
}
