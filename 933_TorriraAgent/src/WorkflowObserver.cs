/*
 * Registers two handlers on a DirectoryServerClient, once per process, and routes its
 * notifications into AgentDataStore. AttachEvent guards the shared attached flag with a lock. Item
 * state changes are forwarded as they arrive, while workflow events are split by event type into
 * workflow changes and user assignment changes. Logging goes through the "AgentAssignments" NLog
 * logger, and errors in workflow handling are logged rather than thrown back to the client.
 */
using NLog;

namespace Torrira.Agent
{
    using DirectoryServer;
    using System;
    using System.Linq;

    public class WorkflowObserver
    {
        /// <summary>
        /// Process-wide flag read and written by AttachEvent under m_Lock; once it is true, later
        /// clients are never attached.
        /// </summary>
        private static bool m_bAttached = false;
        private static Logger m_Logger = LogManager.GetLogger("AgentAssignments");
        private static object m_Lock = new object();

        public static void AttachEvent(DirectoryServerClient client)
        {
            lock (m_Lock)
            {
                // A null client returns without setting the flag, so a later call with a real
                // client can still attach.
                if (client == null)
                {
                    LogError("AttachEvent> not able to attach event notification delegate for project assignment modification. System connection does not exist yet");
                    return;
                }

                // Only the first non-null client gets handlers; calling again with another client
                // does nothing.
                if (WorkflowObserver.m_bAttached)
                {
                    return;
                }
                WorkflowObserver.m_bAttached = true;

                LogInfo("AttachEvent> attaching event handler to get agent notification");

                client.OnItemServiceAdv += new DirectoryServer.DS_ItemServiceEventHandlerAdv(OnUpdateWorkFlow);
                client.OnItemStateChangedAdv += new DirectoryServer.DS_ItemStateChangedEventHandlerAdv(onItemStateChange);
            }
        }

        public static bool isAttach()
        {
            // Read without taking m_Lock.
            return WorkflowObserver.m_bAttached;
        }

        public static void onItemStateChange(DirectoryServerClient oSender, Event _event, DirSrvCDLL.ItemState _state)
        {
            LogDebug("onItemStateChange> receive item state notification for -- objectid {0} -- parentid {1} -- kind {2}  -- state {3} -- description {4} ",
                    _event.ObjectId, _event.ParentId, _event.Kind, _state, _event.Description);
            // Forwarded even when debug logging is off; only the log line depends on the level.
            AgentDataStore.onStateChange(_event, _state);
        }

        public static void OnUpdateWorkFlow(DirectoryServerClient oSender, Event _event)
        {
            try
            {
                uint eventType = _event.EventType;
                switch (eventType)
                {
                    // DS_EVENT_WORKFLOW_MODIFIED
                    case DirectoryServerEvents.VXD_EVENT_WORKFLOW_MODIFIED:
                        {
                            // The returned count of affected interviewers is used only for
                            // logging.
                            int nbApplyChanges = AgentDataStore.OnUpdateWorkflow(_event.ObjectId);
                            AgentDataStore.LogInfo(m_Logger, 0, "OnUpdateWorkFlow> received workflow notification changes -- description {0} -- nb interviewer {1} are affected ",
                                                    _event.Description,
                                                    nbApplyChanges);
                        }
                        break;

                    // DS_EVENT_WORKFLOW_USER_ASSIGNMENT_MODIFIED
                    case DirectoryServerEvents.VXD_EVENT_WORKFLOW_ASSIGN:
                        {
                            // The modification list is copied into a List before it is handed on.
                            System.Collections.Generic.List<Modification> lstModificationList = _event.ModificationList.ToList();
                            AgentDataStore.LogInfo(m_Logger, 0, "OnUpdateWorkFlow> received user assignment change with work -- description {0}", _event.Description);
                            AgentDataStore.OnUpdateUserAssignment(lstModificationList);
                        }
                        break;

                    default:
                        AgentDataStore.LogWarning(m_Logger, 0, "OnUpdateWorkFlow> unsupported  workflow notification -- description {0}.{1}", _event.Description, _event.EventType);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Only ex.Message is logged, not the stack trace, and the exception does not reach
                // the DirectoryServerClient that raised the event.
                AgentDataStore.LogError(m_Logger, 0, "OnUpdateWorkFlow> exception caught -- {0}", ex.Message);
            }
        }

        /// <summary>
        /// The level check skips forwarding when the logger is missing or the level is off; each
        /// helper passes 0 as the second argument to AgentDataStore.
        /// </summary>
        private static void LogDebug(string szMessage, params object[] args)
        {
            if (m_Logger == null || !m_Logger.IsDebugEnabled)
            {
                return;
            }
            AgentDataStore.LogDebug(m_Logger, 0, szMessage, args);
        }

        private static void LogInfo(string szMessage, params object[] args)
        {
            if (m_Logger == null || !m_Logger.IsInfoEnabled)
            {
                return;
            }
            AgentDataStore.LogInfo(m_Logger, 0, szMessage, args);
        }

        private static void LogError(string szMessage, params object[] args)
        {
            if (m_Logger == null || !m_Logger.IsErrorEnabled)
            {
                return;
            }
            AgentDataStore.LogError(m_Logger, 0, szMessage, args);
        }
    }
}
