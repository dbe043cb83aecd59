/*
 * Tracks which project modules an agent is assigned to and turns changes into flags, session
 * updates and a user message. AgentProjectAssigments queues candidate assignment entities in
 * arrival order and selects the first one whose Cati and Pronto modules are both active. When none
 * qualifies, it records an AssigmentErrorClass built from the head of the queue. ProjectAssignment
 * holds the agent's current module ids. Its Set method compares them with a new entity to raise
 * reassignment, sign-off and telephony-server flags, writes the new values back into the login
 * session and has AssignmentDialog format the message. SessionFixation creates, checks and tears
 * down the ASP.NET user session and its cookie, and CAdvanceTrimer strips a prefix and square
 * brackets from a stored value.
 */
using System;
using System.Collections.Generic;
using System.Linq; 
using Telerik;
using DirectoryServer;
using Torrira.Common.Logging;
using System.Collections;
using NLog;

namespace Torrira.Agent
{
    /// <summary>
    /// Carries an error id plus the module ids and names copied from the entity that caused it. The
    /// id-only constructor leaves both names empty and both ids 0.
    /// </summary>
    public class AssigmentErrorClass
    {
        public string m_AgentAssignmentErrorId;
        public UInt32 m_iCatiModuleId;
        public UInt32 m_iProntoModuleId;
        public string m_szCatiName = "";
        public string m_szProntoName = "";

        public AssigmentErrorClass(string szErrorId, Torrira.Agent.UIHelper.DTO.AgentAssignmentEntity Entity)
        {
            m_AgentAssignmentErrorId = szErrorId;
            m_szProntoName = Entity.ProntoModuleName;
            m_szCatiName = Entity.CatiModuleName;
            m_iProntoModuleId = Entity.ProntoModuleId;
            m_iCatiModuleId = Entity.CatiModuleId;

        }

        public AssigmentErrorClass(string szErrorId)
        {
            m_AgentAssignmentErrorId = szErrorId;
        }
    }

    /// <summary>
    /// Formats the assignment message from two translated templates, with fixed English templates
    /// as fallback.
    /// </summary>
    public class AssignmentDialog
    {
        private string m_szCatiOnlyAssignmentResource;
        private string m_szFullAssignmentResource;

        private string m_Language;

        /// <summary>
        /// In both templates {0} takes the project name, {1} the Cati module name and {2} the
        /// Pronto module name.
        /// </summary>
        const string m_szCatiOnlyDefaultResource = "You have been assigned on project <b>{0}</b><br>to work to: cati: <b>{1}</b>";
        const string m_szFullDefaultResource = "You have been assigned on project <b>{0}</b><br>to work on cati: <b>{1}</b> <br>and to work on telephony module: <b>{2}</b>";

        /// <summary>
        /// Templates are empty strings here, so buildDialogAssigment produces an empty dialog text
        /// rather than falling back.
        /// </summary>
        public AssignmentDialog()
        {
             m_szCatiOnlyAssignmentResource = "";
             m_szFullAssignmentResource = "";

        }
        public AssignmentDialog(Torrira.Resources.Translator.Translator resources, string szLanguage)
        {
            // On this early return both templates stay null, so string.Format throws
            // ArgumentNullException and every dialog comes from the default constants.
            if (resources == null)
            {
                AgentDataStore.LogError(0, "AssignmentDialog> not able to get resource because the class resource is null");
                return;
            }
            this.m_Language = szLanguage;
            m_szCatiOnlyAssignmentResource = resources.GetStringTranslated("##PH_SwitchProjectCatiOnlyMessage##", szLanguage);
            m_szFullAssignmentResource = resources.GetStringTranslated("##PH_SwitchProjectMessage##", szLanguage);
        }

        /// <summary>
        /// Writes the result into assigment.m_szDialog and chooses the two- or three-argument
        /// template by m_bCatiOnly. A translated template with a placeholder beyond the supplied
        /// arguments, or unbalanced braces, throws FormatException and also lands in the fallback.
        /// </summary>
        public void buildDialogAssigment(ProjectAssignment assigment)
        {
            try
            {
                if (assigment.m_bCatiOnly)
                {
                    assigment.m_szDialog = string.Format(m_szCatiOnlyAssignmentResource, assigment.m_szProjectName, assigment.m_szCatiName);
                }
                else
                {
                    assigment.m_szDialog = string.Format(m_szFullAssignmentResource, assigment.m_szProjectName, assigment.m_szCatiName, assigment.m_szProntoName);
                }
            }
            catch (Exception e)
            {
                if (assigment.m_bCatiOnly)
                {
                    assigment.m_szDialog = string.Format(m_szCatiOnlyDefaultResource, assigment.m_szProjectName, assigment.m_szCatiName);
                }
                else
                {
                    assigment.m_szDialog = string.Format(m_szFullDefaultResource, assigment.m_szProjectName, assigment.m_szCatiName, assigment.m_szProntoName);
                }
            }
        }
    }

    public class ProjectAssignment
    {
        #region data

        public UInt32 m_iUserId;
        public string m_szAgentName;
        public string m_szSessionGuid;
        
        public bool m_bAssignmentFeatureEnable;
        
        public bool m_bCatiOnly;
        public uint m_iProntoServerId;
        public uint m_iProntoModuleId;
        public uint m_iCatiModuleId;

        public bool m_bProntoReassigned;
        public bool m_bCatiReassigned;
        public string m_szCatiName;
        public string m_szProntoName;

        public bool m_bCatiRedirect;
        public string m_szRedirectUrl;

        public bool m_bForceSignoff;

        public bool m_bTelephonyServerReassigned;

        /// <summary>
        /// Both start true and are carried across by the copy constructor only for m_bLastCall;
        /// m_bProjectSignonSuccess is never copied.
        /// </summary>
        public bool m_bLastCall = true;
        public bool m_bProjectSignonSuccess = true;

        public Int32 m_iProntoModuleType;
        public Int32 m_iBlendAssociatedModuleType;

        public bool m_bCanSwitchProject;
        public string m_szDialog;
        public string m_szProjectName;

        public BaseCatiProperty m_CatiProperties = new BaseCatiProperty();

        public Int32 m_iProntoCallDelay = 0;
        public Boolean m_bAutomaticPreview= false;

        // In case project switch has failed
        public string m_szPreviousSessionGuid;

        // For External Criteria link creation
        public string m_szPreviousIntwebUrl;

        public int m_iWorkflowModuleCount = 0;

        #endregion

        #region Package

        public ProjectAssignment()
        {
        }


        /// <summary>
        /// A null session leaves every field at its default, because SetAgentDataSession returns at
        /// once.
        /// </summary>
        public ProjectAssignment(UserSession session)
        {
            SetAgentDataSession(session);
        }

        public void SetAgentDataSession(UserSession session)
        {
            if (session == null)
            {
                return;
            }
            // Module ids, names, user and server numbers come from the login part. Blend type,
            // Cati-only, call delay, preview setting and directory-server GUID are filled only
            // when the server part exists, and they read the login part too.
            UserSession.CurrentSession Server = session.ServerSession;
            UserSession.LoginSession Login = session.loginSession;
            if (Login != null)
            {
                this.m_iProntoModuleId = Login.ProntoModuleId;
                this.m_iCatiModuleId = Login.CatiModuleId;
                this.m_szProntoName = Login.ProntoModuleName;
                this.m_szCatiName = Login.CatiModuleName;
                this.m_iUserId = Login.UserId;
                this.m_szAgentName = Login.UserName;
                this.m_iProntoServerId = (UInt32)Login.ProntoNo;
                this.m_iProntoModuleType = (int)Login.ProntoType;
            }
            if (Server != null)
            {
                this.m_iBlendAssociatedModuleType = (int)Login.AssProntoType;
                this.m_bCatiOnly = Login.ProntoModuleId == 0;
                this.m_iProntoCallDelay = (int)Server.ProntoCalldelay;
                this.m_bAutomaticPreview = Server.AllowCallDelayInPreview;
                this.m_szSessionGuid = Server.DirSrvSessionGuid;
            }
        }

        /// <summary>
        /// Returns false when module type is 3 without automatic preview, or when there is no
        /// Pronto module. E.g. type 3 with preview off gives false, type 3 with preview on and
        /// module 5 gives true, and module 0 gives false for any type.
        /// </summary>
        public bool isAutomaticModule()
        {
            bool autoStatus = true;
            // AutoModule, SurfControl, Recall if Surfcontrol and Recall is 0 will be stop
            if((m_iProntoModuleType == 3 && !m_bAutomaticPreview) || m_iProntoModuleId==0)
            {
                autoStatus = false;
            }
            return (autoStatus);
        }

        /// <summary>
        /// Copies every field except m_bTelephonyServerReassigned, m_bProjectSignonSuccess,
        /// m_iProntoCallDelay, m_bAutomaticPreview and m_iWorkflowModuleCount. These keep their
        /// field defaults (false, true, 0, false, 0). A field added to the class must be added here
        /// to survive the copy.
        /// </summary>
        public ProjectAssignment(ProjectAssignment assignment)
        {
            m_szAgentName = assignment.m_szAgentName;
            m_iUserId = assignment.m_iUserId;
            m_bForceSignoff = assignment.m_bForceSignoff;
            m_bCatiReassigned = assignment.m_bCatiReassigned;
            m_bCanSwitchProject = assignment.m_bCanSwitchProject;
            m_bCatiRedirect = assignment.m_bCatiRedirect;
            m_bProntoReassigned = assignment.m_bProntoReassigned;
            m_iCatiModuleId = assignment.m_iCatiModuleId;
            m_iProntoModuleId = assignment.m_iProntoModuleId;
            m_iProntoServerId = assignment.m_iProntoServerId;
            m_iBlendAssociatedModuleType = assignment.m_iBlendAssociatedModuleType;
            m_iUserId = assignment.m_iUserId;
            m_szCatiName = assignment.m_szCatiName;
            m_szProntoName = assignment.m_szProntoName;
            m_iProntoModuleType = assignment.m_iProntoModuleType;
            m_szRedirectUrl = assignment.m_szRedirectUrl;
            m_CatiProperties = assignment.m_CatiProperties;
            m_szSessionGuid = assignment.m_szSessionGuid;
            m_bAssignmentFeatureEnable = assignment.m_bAssignmentFeatureEnable;
            m_bCatiOnly = assignment.m_bCatiOnly;
            m_szDialog = assignment.m_szDialog;
            m_bLastCall = assignment.m_bLastCall;
            m_szProjectName = assignment.m_szProjectName;
            m_szPreviousSessionGuid = assignment.m_szPreviousSessionGuid;
            m_szPreviousIntwebUrl = assignment.m_szPreviousIntwebUrl;
        }

        /// <summary>
        /// Marks both modules as reassigned regardless of what changed and copies only ids and
        /// names. Server id, module type and m_bCatiOnly keep their old values.
        /// </summary>
        public void SetSessionManagementAssignment(UserSession.LoginSession loginSession)
        {
            this.m_bProntoReassigned = true;
            this.m_bCatiReassigned = true;
            this.m_szProntoName = loginSession.ProntoModuleName;
            this.m_szCatiName = loginSession.CatiModuleName;
            this.m_iCatiModuleId = loginSession.CatiModuleId;
            this.m_iProntoModuleId = loginSession.ProntoModuleId;
        }

        /// <summary>
        /// The comparisons must run before the field assignments below, because they read the
        /// agent's previous module and server ids.
        /// </summary>
        public void Set(Torrira.Agent.UIHelper.DTO.AgentAssignmentEntity Entity, UserSession.LoginSession loginSession, AssignmentDialog Dialog)
        {
            // Check if pronto module has re-assigned to agent
            this.m_bProntoReassigned = !Entity.IsProntoEqual(this.m_iProntoModuleId);
            // Check if catiModule has re-assigned to agents
            this.m_bCatiReassigned = !Entity.IsCatiEqual(this.m_iCatiModuleId);

            // A Pronto reassignment always implies a Cati reassignment, even if the Cati id is
            // unchanged.
            if (this.m_bProntoReassigned == true)
            {
                this.m_bCatiReassigned = true;
            }
            this.m_bTelephonyServerReassigned = false;

            // A zero telephony id in the entity never counts as a change. Current server 2 with
            // entity 4 sets the flag, while entity 0 leaves it false, but m_iProntoServerId still
            // becomes 0 below.
            if ((this.m_iProntoServerId != Entity.TelephonyId) && ((Entity.TelephonyId) != 0))
            {
                this.m_bTelephonyServerReassigned = true;
            }

            this.m_bForceSignoff = false;
            // Sign-off is forced only when the agent loses a Pronto module, e.g. module 12 going
            // to 0. Going from 0 to 0, or from 0 to 12, does not force it.
            if ((Entity.ProntoModuleId == 0) && (this.m_iProntoModuleId != 0))
            {
                this.m_bForceSignoff = true;
            }
            this.m_iProntoModuleId = Entity.ProntoModuleId;
            this.m_iCatiModuleId = Entity.CatiModuleId;
            this.m_szProntoName = Entity.ProntoModuleName;
            this.m_szCatiName = Entity.CatiModuleName;
            this.m_iProntoModuleType = Entity.ProntoModuleType;
            this.m_iProntoServerId = (UInt32)Entity.TelephonyId;
            this.m_szProjectName = Entity.ProjectName;
            // Writes the new assignment into the login session. PreviewGroupNo resets to 0 and
            // takes the parsed SampleGroup only when it is a valid unsigned number, so "7" gives 7
            // while "", "abc" and "-1" give 0.
            if (loginSession != null)
            {
                loginSession.ProntoNo = (int)this.m_iProntoServerId;
                loginSession.ProntoModuleId = this.m_iProntoModuleId;
                loginSession.CatiModuleId = this.m_iCatiModuleId;
                loginSession.ProntoType = (UInt32)this.m_iProntoModuleType;
                loginSession.ProntoModuleName = this.m_szProntoName;
                loginSession.PreviewGroupNo = 0;
                UInt32 iGroupNo = 0;
                if (UInt32.TryParse(Entity.SampleGroup, out iGroupNo))
                {
                    loginSession.PreviewGroupNo = iGroupNo;
                }
            }
            this.m_bCatiOnly = false;
            if (this.m_iProntoModuleId == 0)
            {
                this.m_bCatiOnly = true;
            }

            // Runs last so the message uses the new project and module names. Dialog must be
            // non-null.
            Dialog.buildDialogAssigment(this);
        }

        /// <summary>
        /// A null catiUrl logs and leaves both this object and the session unchanged. Otherwise
        /// m_bCatiRedirect is raised when the Intweb number differs and is non-zero, and never
        /// cleared here. The session is then updated in every case: session 3 with catiUrl 5
        /// redirects, while catiUrl 0 does not redirect but still sets session IntwebNo to 0.
        /// </summary>
        public void SetCatiInfo(UInt32 iUserId, BaseCatiProperty catiUrl, UserSession.CurrentSession session)
        {
            if (catiUrl == null)
            {
                AgentDataStore.LogError(iUserId, "SetCatiInfo> Cannot verify if assignment changed. Invalid class returned by AgentDataStore. The agent stays in his assigned projet");
                return;
            }
            if ((catiUrl.m_IntwebNo != session.IntwebNo) && (catiUrl.m_IntwebNo != 0))
            {
                this.m_bCatiRedirect = true;
                AgentDataStore.LogError(iUserId, "SetCatiInfo> The agent will be redirected to url: {0} and the intweb server id is {1}", catiUrl.m_CatiUrl, catiUrl.m_IntwebNo);
            }
            this.m_CatiProperties = catiUrl;
            session.IntWebUrl = catiUrl.m_CatiUrl;
            session.IntwebNo = (UInt32)catiUrl.m_IntwebNo ;
        }

        public void _trace(Logger Logger)
        {
            // Both debug lines are skipped unless debug logging is enabled at the level tested
            // here.
            if (!AgentDataStore.isLogLevelEnable(LogLevel.Debug, 2))
            {
                return;
            }
            AgentDataStore.LogDebug(Logger, m_iUserId, "ProjectAssignment> cati   re-assigned: {0} -- Cati   id: {1} ", m_bCatiReassigned, m_iCatiModuleId);
            AgentDataStore.LogDebug(Logger, m_iUserId, "ProjectAssignment> pronto re-assigned: {0} -- Pronto id: {1}", m_bProntoReassigned, m_iProntoModuleId);
        }

        #endregion

        public string getProjectInfo()
        {
            string szAssignmentInfo;
            // The blend module type is appended only when it is non-zero.
            if (this.m_iBlendAssociatedModuleType != 0)
            {
                szAssignmentInfo = String.Format("pronto module: {0}.{1} -- cati module {2}.{3} -- Pronto Module Type {4} -- Blend Assiciated project type {5}",
                    this.m_szProntoName, this.m_iProntoModuleId, this.m_szCatiName, this.m_iCatiModuleId, this.m_iProntoModuleType, this.m_iBlendAssociatedModuleType);
            }
            else
            {
                szAssignmentInfo = String.Format("pronto module: {0}.{1} -- cati module {2}.{3} -- Pronto Module Type {4}",
                    this.m_szProntoName, this.m_iProntoModuleId, this.m_szCatiName, this.m_iCatiModuleId, this.m_iProntoModuleType);
            }
            return szAssignmentInfo;
        }
    }

    /// <summary>
    /// Holds candidate assignment entities in arrival order, entities removed by UnAssign keyed by
    /// module id, the selected entity and the last error. SetAgentAssigmnent chooses the entity
    /// that the other queries read.
    /// </summary>
    public class AgentProjectAssigments
    {
        // Error Information
        private AssignmentDialog m_AssignmentDialog;
        private AssigmentErrorClass m_AssignmentErrorClass;
        private Torrira.Agent.UIHelper.DTO.AgentAssignmentEntity m_AgentAssignment;

        private Queue<Torrira.Agent.UIHelper.DTO.AgentAssignmentEntity> m_Projets = new Queue<Torrira.Agent.UIHelper.DTO.AgentAssignmentEntity>();
        /// <summary>
        /// Keys are boxed UInt32 module ids, so lookups must pass a UInt32; an int with the same
        /// number does not match.
        /// </summary>
        private Hashtable m_ModuleUnassign = new Hashtable();
        private Hashtable m_StateName = new Hashtable();
        private bool m_bRefresh;

        private NLog.Logger m_Logger = NLog.LogManager.GetLogger("AgentAssignments");

        public AgentProjectAssigments()
        {
            m_StateName[DirectoryServer.DirSrvCDLL.ItemState.VXD_ITEM_ACTIVE] = "Active";
            m_StateName[DirectoryServer.DirSrvCDLL.ItemState.VXD_ITEM_STOP] = "Stopped";
            m_StateName[DirectoryServer.DirSrvCDLL.ItemState.VXD_ITEM_PAUSED] = "Paused";
        }

        /// <summary>
        /// Returns null rather than an empty list when nothing is queued.
        /// </summary>
        public List<Torrira.Agent.UIHelper.DTO.AgentAssignmentEntity> GetAssignmentsList()
        {
            List<Torrira.Agent.UIHelper.DTO.AgentAssignmentEntity> list = null;

            if (this.m_Projets.Count > 0)
            {
                list = this.m_Projets.ToList();
            }

            return list;
        }

        public void SetNoRightError()
        {
            this.m_AssignmentErrorClass = new AssigmentErrorClass("norigth.error");
        }
        
        /// <summary>
        /// Raises a one-shot flag that isWorkFlowChanged returns once and then clears.
        /// </summary>
        public void Refresh()
        {
            m_bRefresh = true;
        }

        public bool isWorkFlowAssigned()
        {
            bool bAssigned = false;
            if (this.m_AgentAssignment != null)
            {
                bAssigned = true;
            }
            return bAssigned;
        }

        public void CancelProjectAssignment()
        {
            this.m_AgentAssignment = null;
        }

        public string getStateName(DirectoryServer.DirSrvCDLL.ItemState state, string szDefault)
        {
            string szReturn = szDefault;
            if (this.m_StateName.Contains(state))
            {
                szReturn = (string)this.m_StateName[state];
            }
            return szReturn;
        }

        /// <summary>
        /// Rebuilds the queue without entries matching the entity's module pair. Each removed entry
        /// goes into m_ModuleUnassign under its Pronto id, or under its Cati id when the Pronto id
        /// is 0, and an existing key keeps its first entry. The selected assignment is not touched.
        /// </summary>
        public void UnAssign(Torrira.Agent.UIHelper.DTO.AgentAssignmentEntity Entity)
        {
            Queue<Torrira.Agent.UIHelper.DTO.AgentAssignmentEntity> StackWorkFlow = new Queue<Torrira.Agent.UIHelper.DTO.AgentAssignmentEntity>();

            foreach (Torrira.Agent.UIHelper.DTO.AgentAssignmentEntity WorkFlow in this.m_Projets)
            {
                if (WorkFlow.IsEqual(Entity.ProntoModuleId, Entity.CatiModuleId))
                {
                    if (WorkFlow.ProntoModuleId != 0)
                    {
                        if (!this.m_ModuleUnassign.ContainsKey(Entity.ProntoModuleId))
                        {
                            this.m_ModuleUnassign[WorkFlow.ProntoModuleId] = WorkFlow;
                        }
                    }
                    else
                    {
                        if (!this.m_ModuleUnassign.ContainsKey(WorkFlow.CatiModuleId))
                        {
                            this.m_ModuleUnassign[WorkFlow.CatiModuleId] = WorkFlow;
                        }
                    }
                }
                else
                {
                    StackWorkFlow.Enqueue(WorkFlow);
                }
            }
            this.m_Projets = StackWorkFlow;

        }

        public AssignmentDialog GetAssignmentDialog()
        {
            return this.m_AssignmentDialog;
        }

        public void SetAssignmentDialog(AssignmentDialog Dialog)
        {
            this.m_AssignmentDialog = Dialog;
        }

        /// <summary>
        /// Returns true when no assignment was selected and false when one was, so true means
        /// failure. An empty queue returns true without setting an error. Example: queue [A cati 7
        /// paused, B cati 8 active with pronto 0] skips A, selects B and returns false. A module id
        /// of 0 skips that module's state check.
        /// </summary>
        public bool SetAgentAssigmnent()
        {
            this.m_AgentAssignment = null;
            bool bIsAssigned = true;

            if (this.m_Projets.Count == 0)
            {
                return bIsAssigned;
            }

            foreach (Torrira.Agent.UIHelper.DTO.AgentAssignmentEntity Assignment in this.m_Projets)
            {
                if ((Assignment.CatiModuleId != 0) &&
                    (Assignment.ObjectModuleCatiState != (int)DirectoryServer.DirSrvCDLL.ItemState.VXD_ITEM_ACTIVE))
                {
                    continue;
                }
                if ((Assignment.ProntoModuleId != 0) &&
                     (Assignment.ObjectModuleProntoState != (int)DirectoryServer.DirSrvCDLL.ItemState.VXD_ITEM_ACTIVE))
                {
                    continue;
                }

                AgentDataStore.LogInfo(m_Logger, Assignment.AgentId, "ProjectAssignment.SetAgentAssigmnent> The agent is assigned to {0}", Assignment.GetAssignmentInfo());
                bIsAssigned = false;
                m_AgentAssignment = Assignment;
                break;

            }

            // Reached only with a non-empty queue in which no entry had all its modules active.
            if (bIsAssigned == true)
            {
                this.SetError();
            }

            return bIsAssigned;
        }

        public string getWorkflowInfo(string szDefault)
        {
            if (this.m_AgentAssignment == null)
            {
                return szDefault;
            }
            return this.m_AgentAssignment.GetWorkflowInfo();
        }

        public bool isWorkFlowAssigned(UInt32 iWorkflowId)
        {
            bool bAssigned = false;

            if (this.m_AgentAssignment != null)
            {
                if (this.m_AgentAssignment.WorkFlowId == iWorkflowId)
                {
                    bAssigned = true;
                }
            }
            return bAssigned;
        }

        /// <summary>
        /// True when the id matches either module of the selected assignment, or any module removed
        /// by UnAssign.
        /// </summary>
        public bool isModuleAssignedOnStateChange(UInt32 iModuleId)
        {
            bool bAssigned = false;

            if (this.m_AgentAssignment != null)
            {
                if (this.m_AgentAssignment.IsCatiEqual(iModuleId) || this.m_AgentAssignment.IsProntoEqual(iModuleId))
                {
                    bAssigned = true;
                    return bAssigned;
                }
            }

            if (this.m_ModuleUnassign.ContainsKey(iModuleId))
            {
                bAssigned = true;
            }
            else
            {
                bAssigned = false;
            }

            return bAssigned;
        }

        public bool isWorkFlowChanged()
        {
            bool IsDirty = this.m_bRefresh;
            this.m_bRefresh = false;
            return IsDirty;
        }

        /// <summary>
        /// With nothing selected this always reports no change.
        /// </summary>
        public bool isAssignmentChanged(uint iCatiModule, uint iProntoModule)
        {
            bool bReAssigned = false;

            if (this.m_AgentAssignment != null)
            {
                if ((!this.m_AgentAssignment.IsCatiEqual(iCatiModule) || (!this.m_AgentAssignment.IsProntoEqual(iProntoModule))))
                {
                    bReAssigned = true;
                }
            }
            return bReAssigned;
        }

        /// <summary>
        /// Clears queue, removed-module map, selection and error; the refresh flag and dialog are
        /// kept.
        /// </summary>
        public void RemoveAssignments()
        {
            this.m_AgentAssignment = null;
            this.m_AssignmentErrorClass = null;
            this.m_Projets = new Queue<Torrira.Agent.UIHelper.DTO.AgentAssignmentEntity>();
            this.m_ModuleUnassign = new Hashtable();
        }

        public AssigmentErrorClass getAssignmentError()
        {
            return this.m_AssignmentErrorClass;
        }

        /// <summary>
        /// Builds the error from the head of the queue only. The Cati state is checked first; if
        /// there is no Pronto module, an error is set only when the Cati state is not active.
        /// Otherwise the Pronto switch overwrites the id only for a non-active state, so Cati
        /// paused with Pronto active reports the Cati pause id, and Cati paused with Pronto stopped
        /// reports the Pronto stop id.
        /// </summary>
        private void SetError()
        {
            Torrira.Agent.UIHelper.DTO.AgentAssignmentEntity Assignment = this.m_Projets.Peek();
            string szErrorID = "";

            if (Assignment == null)
            {
                this.m_AssignmentErrorClass = new AssigmentErrorClass("general.error");
                return;
            }

            switch ((DirectoryServer.DirSrvCDLL.ItemState)Assignment.ObjectModuleCatiState)
            {
                case DirectoryServer.DirSrvCDLL.ItemState.VXD_ITEM_STOP:
                    szErrorID = "##PH_AssigmentCatiStop##";
                    break;
                case DirectoryServer.DirSrvCDLL.ItemState.VXD_ITEM_PAUSED:
                    szErrorID = "##PH_AssigmentCatiPause##";
                    break;
                case DirectoryServer.DirSrvCDLL.ItemState.VXD_ITEM_ACTIVE:
                    break;
                // Any state other than active, stopped or paused is reported as access denied.
                default:
                    szErrorID = "##PH_AssigmentCatiDenied##";
                    break;
            }
            if (((Assignment.ProntoModuleId == 0) && (szErrorID.Length > 0)) ||
                Assignment.ProntoModuleId == 0)
            {
                //cati project was stopped and assignment has no project.
                if (szErrorID.Length > 0)
                {
                    this.m_AssignmentErrorClass = new AssigmentErrorClass(szErrorID, Assignment);
                }
                return;
            }

            switch ((DirectoryServer.DirSrvCDLL.ItemState)Assignment.ObjectModuleProntoState)
            {
                case DirectoryServer.DirSrvCDLL.ItemState.VXD_ITEM_STOP:
                    szErrorID = "##PH_AssigmentProntoStop##";
                    break;
                case DirectoryServer.DirSrvCDLL.ItemState.VXD_ITEM_PAUSED:
                    szErrorID = "##PH_AssigmentProntoPaused##";
                    break;
                case DirectoryServer.DirSrvCDLL.ItemState.VXD_ITEM_ACTIVE:
                    break;
                default:
                    szErrorID = "##PH_AssigmentProntoDenied##";
                    break;
            }
            if (szErrorID.Length > 0)
            {
                AgentDataStore.LogError(m_Logger, Assignment.AgentId, "ProjectAssignment.SetError> There is no healty assignment. The assignment project migth be stopped or the agent has no access or the project assignments do not exist anymore. Please see workflow id {0}", Assignment.WorkFlowId);
                this.m_AssignmentErrorClass = new AssigmentErrorClass(szErrorID, Assignment);
            }

        }

        /// <summary>
        /// Returns the passed entity's info whenever any assignment is selected, even if the entity
        /// is a different one; the overload below passes the selected entity.
        /// </summary>
        public string getAssignmentInfo(Torrira.Agent.UIHelper.DTO.AgentAssignmentEntity Entity, string szDefault)
        {
            if (this.m_AgentAssignment != null)
            {
                szDefault = Entity.AssignmentInfo;
            }
            return szDefault;
        }

        /// <summary>
        /// Entries removed by UnAssign still count as a workflow being set after the queue is
        /// empty.
        /// </summary>
        public bool isWorkflowSet()
        {
            return this.m_Projets.Count > 0 || this.m_ModuleUnassign.Count > 0;
        }

        public int getWorkFlowItemCount()
        {
            return this.m_Projets.Count;
        }

        public string getAssignmentInfo(string szDefault)
        {
            return this.getAssignmentInfo(this.m_AgentAssignment, szDefault);
        }

        public Torrira.Agent.UIHelper.DTO.AgentAssignmentEntity GetAgentAssigmnent()
        {
            return this.m_AgentAssignment;
        }

        public void AddAssignments(List<Torrira.Agent.UIHelper.DTO.AgentAssignmentEntity> agentAssignments)
        {
            foreach (Torrira.Agent.UIHelper.DTO.AgentAssignmentEntity Agent in agentAssignments)
            {
                this.AddAssignment(Agent);
            }
        }


        /// <summary>
        /// Appends at the tail without checking for duplicates, so the first active entry added
        /// wins in SetAgentAssigmnent.
        /// </summary>
        public void AddAssignment(Torrira.Agent.UIHelper.DTO.AgentAssignmentEntity Assignment)
        {
            AgentDataStore.LogDebug(this.m_Logger, Assignment.AgentId, "ProjectAssignment.AddAssignment> Adding assigment {0}", Assignment.GetAssignmentInfo());
            this.m_Projets.Enqueue(Assignment);
        }

    }

    /// <summary>
    /// Wraps the current session, request and response, and reads the session cookie name from the
    /// sessionState configuration section.
    /// </summary>
    public class SessionFixation
    {
        #region Variables

            /// <summary>
            /// Define the token for the user session
            /// </summary>
            private const string userSessionTokenName = "UserSession";

            /// <summary>
            /// Define the token containing security information
            /// </summary>
            private const string authTokenName = "AuthToken";

            /// <summary>
            /// Session variable
            /// </summary>
            private System.Web.SessionState.HttpSessionState m_Session;

            /// <summary>
            /// Request variable
            /// </summary>
            private System.Web.HttpRequest m_Request;
            
            /// <summary>
            /// Response variable
            /// </summary>
            private System.Web.HttpResponse m_Response;

            /// <summary>
            /// The session cookie name
            /// </summary>
            private string m_szSessionCookieName = "";

        #endregion

            public SessionFixation(System.Web.SessionState.HttpSessionState Session, System.Web.HttpRequest request, System.Web.HttpResponse response)
            {
                m_Session = Session;
                m_Request = request;
                m_Response = response;
                System.Web.Configuration.SessionStateSection ConfigSession = (System.Web.Configuration.SessionStateSection)System.Configuration.ConfigurationManager.GetSection("system.web/sessionState");
                m_szSessionCookieName = ConfigSession.CookieName;
            }

            /// <summary>
            /// Checks that session exist and if not it creates a new session
            /// </summary>
            /// <returns>Return true when the session is a new session</returns>
            public bool CreateSession()
            {
                bool bReturn = false;
                if (m_Session[SessionFixation.userSessionTokenName] == null)
                {
                    bReturn = true;
                    // A new UserSession is stored under the user-session key, so later
                    // ValidateSession calls succeed.
                    UserSession User = new UserSession();
                    m_Session[SessionFixation.userSessionTokenName] = User;
                }
                return bReturn;
            }

            /// <summary>
            /// Remove the session cookie from the client
            /// </summary>
            /// <param name="bAbadonSesion">If true the session will be abandoned</param>
            public void ExpireSessionCookie(bool bAbadonSesion)
            {
                // Only acts when the request carried the session cookie. It blanks the response
                // cookie and dates it 30 months back so the browser deletes it. Without that
                // cookie the session is not abandoned even when bAbadonSesion is true.
                if (m_Request.Cookies[m_szSessionCookieName] != null)
                {
                    m_Response.Cookies[m_szSessionCookieName].Value = String.Empty;
                    m_Response.Cookies[m_szSessionCookieName].Expires = DateTime.Now.AddMonths(-30);
                    VxLogger.Instance.LogMessage(string.Format("SessionFixation.Expired> Setting expire date to pass for cookies {0}", this.m_szSessionCookieName));
                    if (bAbadonSesion == true)
                    {
                        m_Session.Abandon(); // avoid double lock in this call
                    }
                }
            }

            /// <summary>
            /// Ensure the session is not corrupted 
            /// </summary>
            /// <returns>Return false if the session is corrupted</returns>
            public bool ValidateSession()
            {
                if (m_Session[SessionFixation.userSessionTokenName] == null)
                {
                    VxLogger.Instance.LogWarning("SessionFixation.ValidateSession> Invalid session. No user session");
                    return false;
                }
                return true;
            }

            /// <summary>
            /// Invalidate the server http session and try to expire also the client cookied related
            /// to this session
            /// </summary>
            public bool InvalidateSession()
            {
                // prevent session that was destroyed before a first time.
                if (this.m_Session == null || this.m_Request == null || this.m_Response == null)
                {
                    return false;
                }
                try
                {
                    VxLogger.Instance.LogWarning(string.Format("SessionFixation.InvalidateSession> Invalidate http sessions and cookie session {0}", this.m_szSessionCookieName));
                    // try to expire the user guid
                    if (m_Request.Cookies[m_szSessionCookieName] != null)
                    {
                        m_Response.Cookies[m_szSessionCookieName].Value = String.Empty;
                        m_Response.Cookies[m_szSessionCookieName].Expires = DateTime.Now.AddMonths(-30);
                        VxLogger.Instance.LogMessage(string.Format("{0}| SessionFixation.InvalidateSession> Setting expire date to pass for cookies {1}", UserSession.UsrSession.loginSession.getPrint(), this.m_szSessionCookieName));
                    }
                    // cleanup the session. 
                    m_Session.Clear();
                    m_Session.Abandon(); // avoid double lock in this call
                    m_Session.RemoveAll();
                }
                catch (Exception e)
                {
                    VxLogger.Instance.LogWarning(string.Format("{0} SessionFixation.InvalidateSession> Caught an exception when invalidate uset session -- error: {1}", this.m_Session.SessionID, e.Message));
                }
                return true;
            }
    }

    /// <summary>
    /// Get ignores its argument except in log text. It needs the two-argument constructor, because
    /// after the parameterless one both fields are null and the IndexOf call before the try throws.
    /// </summary>
    internal class CAdvanceTrimer
    {
        #region Data
        string m_SearchName;
        string m_DataBaseValue;
        #endregion

        #region Constructor

        public CAdvanceTrimer() { }

        public CAdvanceTrimer(string Data, string SearchName)
        {
            m_SearchName = SearchName;
            m_DataBaseValue = Data;
        }
        #endregion

        public string Get(string value)
        {
            // Returns the empty string when the search name appears nowhere in the stored value.
            if (this.m_DataBaseValue.IndexOf(m_SearchName) < 0)
            {
                return "";
            }
            string szValue = "";
            VxLogger.Instance.LogDebug(string.Format("{0}CAdvanceTrimer.Get> looking for name {1} -- value {2}"
                                                                        , UserSession.UsrSession.loginSession.getPrint()
                                                                        , m_DataBaseValue, value));
            try
            {
                // Removal counts from index 0, not from where the name was found. With Data
                // "Name[abc]" and SearchName "Name" this gives "[abc]", the bracket replacements
                // give " abc ", and Trim returns "abc".
                string szValue1 = m_DataBaseValue.Remove(0, m_SearchName.Length);
                if (szValue1 == null)
                {
                    VxLogger.Instance.LogError(string.Format("{0}CAdvanceTrimer.Get>not able to remove prefix {1} to name {2}"
                                                                        , UserSession.UsrSession.loginSession.getPrint()
                                                                        , m_SearchName, m_DataBaseValue));
                    return szValue;
                }
                string szValue2 = szValue1.Replace('[', ' ');
                if (szValue2 == null)
                {
                    VxLogger.Instance.LogError(string.Format("{0}CAdvanceTrimer.Get> Not able to replace [ by \" \" to name {1}"
                                                         , UserSession.UsrSession.loginSession.getPrint(), szValue1));
                    return szValue;
                }
                szValue = szValue2.Replace(']', ' ');
                if (szValue == null)
                {
                    VxLogger.Instance.LogError(string.Format("{0}CAdvanceTrimer.Get> Not able to replace ] by \" \" to name {1}"
                                                         , UserSession.UsrSession.loginSession.getPrint(), szValue2));
                    return szValue;
                }
                szValue = szValue.Trim();
            }
            catch (Exception e)
            {
                // Any exception while trimming is logged and yields the empty string.
                VxLogger.Instance.LogError(string.Format("CAdvanceTrimer.Get> exception caugth when trying to parse name {0} value {1} --  {2}"
                                                                                                , m_DataBaseValue, value, e.Message));
                return "";
            }
            return szValue;
        }
    }
}
