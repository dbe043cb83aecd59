/*
 * Builds the module grid an agent sees by checking assignments cached in AgentDataStore against
 * the modules the agent's folders allow. One shared instance is made through Create, which also
 * attaches the WorkflowObserver to a directory server; GetInstance returns null before Create. The
 * main path loads module rows into a GridDataSet and refreshes the assignment cache from the
 * database when asked. It drops each cached assignment that the workstation or the module rows do
 * not allow. It then returns either an empty result, when AgentDataStore activates an assignment,
 * or the converted grid. The two-argument overload narrows that grid to its first module.
 */
namespace Torrira.Agent
{
    using System;
    using System.Collections;
    using NLog;
    using Torrira.ReadOnly;
    using Torrira.Service;
    using Torrira.Agent.UIHelper.DTO;
    using Torrira.Agent.UIHelper.DataGrid;
    using System.Collections.Generic;
    using System.ServiceProcess;
    using System.Data;
    using System.Linq;
    using Torrira.Resources.Translator;

	public class ProjectGridManager
    {
		private static NLog.Logger m_Logger = NLog.LogManager.GetLogger("AgentAssignments");

		private Hashtable m_AgentAssignedProjects = new Hashtable();
        private string m_szSQLConnection = string.Empty;
        /// <summary>
        /// m_Lock guards both creation of the instance and the directory server attachment.
        /// </summary>
        private static ProjectGridManager m_Instance = null;
        private static object m_Lock = new object();

        private ProjectGridManager(string szSqlConnection )
        {
            LogInfo(0, "ProjectGridManager> Creation of agent assignments singleton");
            this.m_szSQLConnection = szSqlConnection;
        }

        /// <summary>
        /// Only the first call's connection string is used; later calls return the existing
        /// instance. DirectoryServerAttach takes m_Lock again while Create holds it, which works
        /// because a C# lock is re-entrant on the same thread.
        /// </summary>
        public static ProjectGridManager Create(string szSqlConnection)
        {
            lock (m_Lock) 
            {
                if (m_Instance == null)
                {
                    m_Instance = new ProjectGridManager(szSqlConnection);
                    DirectoryServerAttach();
                }
            }
            return m_Instance;
        }

        /// <summary>
        /// Double-checked: the unlocked test skips locking once attached, and the test under the
        /// lock stops two threads that both saw no attachment from attaching twice.
        /// </summary>
        static public void DirectoryServerAttach()
        {
            //----------------------------------
            // return if there is something attache
            //----------------------------------
            if (WorkflowObserver.isAttach() )
            {
                return;
            }
            
            //----------------------------------
            // locking and double check
            //----------------------------------
            lock (m_Lock)
            {
                if (WorkflowObserver.isAttach())
                {
                    return;
                }
                uint iDirServerId = 1015;
                WorkflowObserver.AttachEvent(Torrira.Service.DirectoryServerService.Instance.GetSystemDirectoryServer(iDirServerId));
            }
        }

        public static ProjectGridManager GetInstance()
        {
            return m_Instance; 
        }

        /// <summary>
        /// Fetches assignments for iUserId and replaces the cached list. The cache is keyed by the
        /// user id of a newly built SessionParameters. The returned count is the fetched count even
        /// when caching is skipped for an unknown user.
        /// </summary>
        public int PopulateAgentAssigments(uint iUserId)
        {

            List<UIHelper.DTO.AgentAssignmentEntity> assignments = Projects.GetAgentSPAssignments(m_szSQLConnection, iUserId);
            CacheProjectAssignment(new SessionParameters(true), assignments);
            return assignments.Count;

        }

        /// <summary>
        /// Returns true when the two-argument overload, asked for 200 rows with population on,
        /// reports any record; iUserId is used only in the log lines.
        /// </summary>
        public bool Reload(uint iUserId)
        {
            DataTableResult<ModuleDTO> modules = GetAssignedModulesList(new DataTableParamsDTO(200), true);
            if (modules.TotalRecords > 0)
            {
                AgentDataStore.LogInfo(iUserId, "ProjectGridManager.Reload> Reloading projets assignment is successfull...");
                return true;
            }
            else
            {
                AgentDataStore.LogWarning(iUserId, "ProjectGridManager.Reload> The assignment changed no projets found. The asignment migth be deleted or the agent does have access to it. No change");
            }
            return false;
        }

        public DataTableResult<UIHelper.DTO.ModuleDTO> GetAssignedModulesList(DataTableParamsDTO datatableParams, SessionParameters Parameters, bool bPopulateAssignment )
        {
            //---------------------------
            // ensure the directory server is attache
            //---------------------------
            ProjectGridManager.DirectoryServerAttach();

            //---------------------------------
            // Read assignment from cache if it exists
            //---------------------------------
            int iAssignmentCount = 0;
            // A redirected request reloads assignments from the database before any module query
            // and returns an empty result when there are none. Its nonzero count also stops the
            // population step below from fetching again.
            if (Parameters.m_bRedirected )
            {
                iAssignmentCount = PopulateAgentAssigments(Parameters.m_iUserId);
                if (iAssignmentCount == 0)
                {
                    AgentDataStore.LogInfo(Parameters.m_iUserId, "GetAssignedModulesList> no assigment found on cati redirect.  Presenting the default grid to be back word compatible");
                    return new DataTableResult<UIHelper.DTO.ModuleDTO>();
                }
            }


            //---------------------
            // initialize data set 
            //---------------------
            ElapseTime timing = new ElapseTime();
            GridDataSet md = new GridDataSet(m_Logger);

            // With the cati-only filter only the cati-only query runs; otherwise both run and
            // Merge combines them.
            if (UIHelper.DTO.FilterTypes.CatiOnly == Parameters.m_FolderFilter)
            {
                //------------------
                // cati Only flag is set to true 
                //------------------
                md.getModuleDataSet(Parameters, true);
                md.Merge();
            }
            else
            {
                //------------------
                // cati Only flag is set to true 
                //------------------
                md.getModuleDataSet(Parameters, true);

                //----------------------
                // ist project then CAtionly flag is set to false
                //----------------------
                md.getModuleDataSet(Parameters, false);

                //-----------------------
                // merge everything
                //------------------------
                md.Merge();
            }

            timing.Add("A-Projects");

            //-----------------------
            // populate assignment
            //------------------------
            if (bPopulateAssignment)
            {
                //--------------------
                // check is assignment is still there 
                //--------------------
                if (iAssignmentCount == 0)
                {
                    //------------------------------
                    // update cache with assignment
                    //------------------------------
                    iAssignmentCount = PopulateAgentAssigments(Parameters.m_iUserId);
                    // Reached only when population was requested and the redirect branch loaded
                    // nothing; if this fetch also finds none, the grid comes from the project
                    // table because the assignment table is still empty.
                    if (iAssignmentCount == 0)
                    {
                        timing.Add("B-Populate assignment");
                        AgentDataStore.LogInfo(Parameters.m_iUserId, "GetAssignedModulesList> no assigment found.  Presenting the default grid to be back word compatible");
                        return md.createDatataleModuleDTO(datatableParams, Parameters,timing );
                    }
                } 
            }

            timing.Add("B-Populate assignment");

            //-----------------------
            // get assigment list from cache
            //----------------------
            List<UIHelper.DTO.AgentAssignmentEntity> assignments = AgentDataStore.GetAssignmentsList(Parameters.m_iUserId);
            // The cached list may predate this request when population was not requested.
            if (assignments == null || assignments.Count == 0)
            {
                AgentDataStore.LogInfo(Parameters.m_iUserId, "GetAssignedModulesList> no assigment found.  Presenting the default grid to be back word compatible");
                return md.createDatataleModuleDTO(datatableParams, Parameters, timing);
            }

            //------------------------------
            // get assignement and check valde right based on the request flag values
            //------------------------------
            foreach (UIHelper.DTO.AgentAssignmentEntity Entity in assignments)
            {
                // A state other than 3 is only logged; the entry is not removed for it.
                if (Entity.CatiModuleId != 0 && Entity.ObjectModuleCatiState != 3)
                {
                   AgentDataStore.LogWarning(Parameters.m_iUserId, "GetAssignedModulesList> Cati module {0}.{1} is not active ... state {2}", Entity.CatiModuleName, Entity.CatiModuleId, Entity.ObjectModuleCatiState);
                }


                if (Entity.ProntoModuleId != 0 && Entity.ObjectModuleProntoState != 3)
                {
                    AgentDataStore.LogWarning(Parameters.m_iUserId, "GetAssignedModulesList> Pronto module {0}.{1} is not active ... state {2}", Entity.ProntoModuleName, Entity.ProntoModuleId, Entity.ObjectModuleProntoState);
                }

                // On a workstation tied to one pronto id, an assignment with a pronto module on
                // another telephony id is removed from the cache and never reaches Select;
                // cati-only assignments pass this test.
                if ( Parameters.m_bWorkStation == true && Parameters.m_iProntoId != Entity.TelephonyId && Entity.ProntoModuleId != 0)
                {
                    //-------------------
                    // remove from the list
                    //-------------------
                    AgentDataStore.LogWarning(Parameters.m_iUserId, "GetAssignedModulesList> Agent does not have access pronto module {0}.{1} because is workstation is limited to pronto id {2}-- removing entry from the cache", Entity.ProntoModuleName , Entity.ProntoModuleId , Parameters.m_iProntoId);
                    AgentDataStore.UnAssign( Parameters.m_iUserId, Entity); 
                    continue;
                }

                // Select copies a matching module row into the assignment table; an assignment
                // with no matching row is removed from the cache.
                if (md.Select(Entity, Parameters) == false)
                {
                    //-------------------
                    // remove from the list
                    //-------------------
                    AgentDataStore.UnAssign(Parameters.m_iUserId, Entity);
                    AgentDataStore.LogWarning(Parameters.m_iUserId, "GetAssignedModulesList> Agent does not have access to cati module {0}.{1} and pronto module {2}.{3} -- removing entry from the cache", Entity.CatiModuleName, Entity.CatiModuleId, Entity.ProntoModuleName, Entity.ProntoModuleId);
                }
            }
            timing.Add("C-Filter assignment");

            DataTableResult<ModuleDTO> dataTable  = null;
            // When AgentDataStore activates an assignment the caller gets an empty result.
            // Otherwise the grid is built from the imported assignment rows, or from all project
            // rows when none matched.
            if (AgentDataStore.ActivateAssignment(Parameters.m_iUserId))
            {
                dataTable = new DataTableResult<ModuleDTO>();
            }
            else
            {
                dataTable = md.createDatataleModuleDTO(datatableParams, Parameters, timing);
            }
            return dataTable;
        }

        /// <summary>
        /// The error is looked up for the logged-in session's user rather than iUserId. Its
        /// translated template gets the cati and pronto names, and each "--|--" becomes a
        /// "&lt;/br&gt;" break. Returns an empty string when no error is stored.
        /// </summary>
        public string GetAssignmentErrorTxt( uint iUserId , string szLanguage , VATranslator translator )
        {
            string szError = string.Empty;
            AssigmentErrorClass ass = AgentDataStore.getAssigmentError(UserSession.UsrSession.loginSession.UserId);
            if (ass != null)
            {
                szError = string.Format(translator.GetStringTranslated(ass.m_AgentAssignmentErrorId, szLanguage), ass.m_szCatiName, ass.m_szProntoName);
                szError = szError.Replace("--|--", "</br>");
                return szError;
            }
            return szError;
        }

        public UIHelper.DTO.DataTableResult<UIHelper.DTO.ModuleDTO> GetAssignedModulesList(UIHelper.DTO.DataTableParamsDTO datatableParams , bool bPopulateAssignment = false )
        {
            SessionParameters param = new SessionParameters(true);

            List<ModuleDTO> EmptyList = new List<ModuleDTO>();

            AgentDataStore.LogDebug(param.m_iUserId, "GetAssignedModulesList> getting project list...");

            //--------------------
            // get assigned list
            //-------------------
            DataTableResult<ModuleDTO> result = GetAssignedModulesList(datatableParams, param, bPopulateAssignment);
            // A zero count or an empty page ends here. When the count is positive but the page is
            // empty, a no-right error is recorded for the user.
            if ( result.TotalRecords == 0 || result.TData.ToList().Count == 0 )
            {
                AgentDataStore.LogWarning(param.m_iUserId, "GetAssignedModulesList> No project list to show. Number of record {0}", result.TotalRecords);

                if (result.TotalRecords > 0 )
                {
                    AgentDataStore.SetAssignmentNoRightError(param.m_iUserId);
                }
                return result;
            }
            
            //-------------------------
            // only make the first project workable
            //--------------------------
            ModuleDTO Module = result.TData.First();
            // Only the first module of the page is kept. For example, a page of 5 rows leaves one,
            // with TotalRecords and TotalDisplayedRecords set to 1.
            EmptyList.Add(Module);
            result.TData = EmptyList;

            // update the total record to be only one because the one module to workaon
            result.TotalRecords = EmptyList.Count;
            result.TotalDisplayedRecords = EmptyList.Count;
            
            // The selection is logged only when AgentDataStore reports workflow items for the
            // user.
            if (AgentDataStore.getWorkflowItemCount(param.m_iUserId) > 0)
            {
                AgentDataStore.LogInfo( param.m_iUserId, "GetAssignedModulesList> Project assignment selected -- ProjectName:{0} , ProntoModuleId:{1} , CatiModuleId:{2}, Pronto Module Type {3} -- number of record selected:{4}", Module.ProjectName, Module.ProntoModuleId, Module.CatiId, Module.Type, result.TotalRecords);
            }

            return result;
        }

        /// <summary>
        /// Does nothing for a user unknown to AgentDataStore. Otherwise the old list is removed
        /// before the new one is added, so it replaces rather than extends the cache.
        /// </summary>
        private void CacheProjectAssignment(SessionParameters SessionParameter , List<AgentAssignmentEntity> agentAssignments)
        {
            if (AgentDataStore.isUserExist(SessionParameter.m_iUserId) == false )
            {
                return;
            }
            AgentDataStore.RemoveAssignments(SessionParameter.m_iUserId);
            AgentDataStore.AddAssignments(SessionParameter.m_iUserId, agentAssignments);
        }


        /// <summary>
        /// Each logging helper returns early when the static logger is null or its level is
        /// disabled, and otherwise forwards to AgentDataStore with that logger.
        /// </summary>
        private void LogWarning(UInt32 iUserId, string szMessage, params object[] args)
        {
            if (m_Logger == null || m_Logger.IsWarnEnabled == false)
            {
                return;
            }
            AgentDataStore.LogWarning(m_Logger, iUserId, szMessage, args);
        }

        private void LogDebug(UInt32 iUserId, string szMessage, params object[] args)
        {
            if (m_Logger == null || m_Logger.IsDebugEnabled == false)
            {
                return;
            }

            AgentDataStore.LogDebug(m_Logger, iUserId, szMessage, args);
        }

        private void LogError(UInt32 iUserId, string szMessage, params object[] args)
        {
            if (m_Logger == null || m_Logger.IsErrorEnabled == false)
            {
                return;
            }
            AgentDataStore.LogError(m_Logger, iUserId, szMessage, args);
        }

        private void LogInfo(UInt32 iUserId, string szMessage, params object[] args)
        {
            if (m_Logger == null || m_Logger.IsInfoEnabled == false)
            {
                return;
            }
            AgentDataStore.LogInfo(m_Logger, iUserId, szMessage, args);
        }

    }
}
