/*
 * Reads project, dialer, assignment and web-server data from SQL Server through VxDbClient and
 * turns it into flat lists of FolderDTO nodes linked by ParentId, plus a few lookup results.
 * GetProjectsTree drives the tree path: GetModulesPerAgent runs the stored procedure and renames
 * system-module rows, RemoveUnrelatedModule drops rows of other pronto modules, and one of four
 * builders shapes the remaining rows for the requested view. The assignment methods map result
 * rows to AgentAssignmentEntity. The web-server methods share two static dictionaries, a
 * server-number-to-URL cache and a CATI-module-to-server-number map, which GetIntWebUrlByCati
 * reads together. Most failures are logged and turned into null, empty or partial results rather
 * than thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using Torrira.Common.DataAccessLayer;
using Torrira.Common.Logging;
using Torrira.Resources.Translator;
using Torrira.Agent.UIHelper.DTO;

namespace Torrira.ReadOnly
{
    public class Projects
    {
        #region Private members
        #region Properties
        /// <summary>
        /// Static cache shared by every caller in the process, keyed by IntWebServerNo with the
        /// Domain value as the URL. GetAllIntWebURL and ReloadCatiInfo add to it and never
        /// overwrite an existing key, so the first URL stored for a number stays until the process
        /// ends; GetIntWebUrlByCati reads it.
        /// </summary>
        private static Dictionary<int, string> s_ListOfWebSpace = new Dictionary<int, string>();
        #endregion
        #region Functions
        #region Utilities
        /// <summary>
        /// Maps the DialerType column to a translation placeholder key: "Automatic" and "Manual"
        /// get their own keys, and every other value, including the empty string the builders pass
        /// for rows without a dialer, falls back to the CATI module key. The key is later resolved
        /// by Translator.GetStringTranslated.
        /// </summary>
        private static string GetDialerTypeLabel(string dialerType)
        {
            string lable = "##PH_CATIModule##";
            switch (dialerType)
            {
                case "Automatic":
                    lable = "##PH_Dialer##";
                    break;
                case "Manual":
                    lable = "##PH_ManualDialer##";
                    break;
                default:
                    lable = "##PH_CATIModule##";
                    break;
            }
            return lable;
        }
        #endregion


        #endregion
        #endregion

        #region Public members
        #region Functions
       
        /// <summary>
        /// Returns a list of FolderDTO that contains all the folders and projects that should be available for the current agent.
        /// </summary>
        /// <returns> A list of all projects in which the agent can work.</returns>
        public static IList<FolderDTO> GetProjectsTree(string cnxString, string context, string userName, bool catiOnly, int projectTreeViewType, string language,int prontoNo)
        {
            // Every view type runs the same fetch and filter steps and differs only in the
            // builder. The tree starts as an empty list, so a null or table-less DataSet yields an
            // empty result instead of an error.
            DataSet ds = null;
            Translator translator = new Translator(cnxString);
            IList<FolderDTO> projectsTree = new List<FolderDTO>();
            try
                {
                // View type 2 gives projects only, 3 gives dialer folders with projects beneath, 4
                // gives projects with dialer folders beneath, and any other value gives dialer
                // folders only.
                switch (projectTreeViewType)
                {
                    case 2:
                        ds = GetModulesPerAgent(cnxString, language, context, userName, catiOnly);
                        if (ds != null && ds.Tables.Count > 0)
                        {
                            ds = RemoveUnrelatedModule(ds, prontoNo);
                            projectsTree = BuildProjectOnlyTree(translator, language, ds, projectsTree);
                        }
                        break;
                    case 3:
                        ds = GetModulesPerAgent(cnxString, language, context, userName, catiOnly);
                        if (ds != null && ds.Tables.Count > 0)
                        {
                            ds = RemoveUnrelatedModule(ds, prontoNo);
                            projectsTree = BuildProntoProjectTree(translator, language, ds, projectsTree);
                        }
                        break;
                    case 4:
                        ds = GetModulesPerAgent(cnxString, language, context, userName, catiOnly);
                        if (ds != null && ds.Tables.Count > 0)
                        {
                            ds = RemoveUnrelatedModule(ds, prontoNo);
                            projectsTree = BuildProjectProntoTree(translator, language, ds, projectsTree);
                        }
                        break;
                    default:
                        ds = GetModulesPerAgent(cnxString, language, context, userName, catiOnly);
                        if (ds != null && ds.Tables.Count > 0)
                        {
                            ds = RemoveUnrelatedModule(ds, prontoNo);
                            projectsTree = BuildProntoOnlyTree(translator, language, ds, projectsTree);
                        }
                        break;
                }
            }
            catch (Exception e)
            {
                // Errors from the fetch or a builder are logged and swallowed; nodes added before
                // the failure stay in projectsTree and are still returned.
                VxLogger.Instance.LogError("Torrira.ReadOnly.Projects.GetProjectTree exception: " + e.ToString());
                if (ds != null)
                {
                    ds.Clear();
                    ds.Dispose();
                }
                ds = null;
            }
            
            // ToList returns a new List, so callers don't get the instance the builders filled.
            return projectsTree.ToList();
        }

        /// <summary>
        /// Keeps the rows of the agent's own pronto module and the rows with ProntoNo 0, deleting
        /// the rest; an agentProntoNo of 0 keeps every row. For example, with agentProntoNo 5, rows
        /// with ProntoNo 5, 0 and 7 leave only 5 and 0. The DataSet is changed in place and the
        /// same instance is returned.
        /// </summary>
        static DataSet RemoveUnrelatedModule(DataSet ds, int agentProntoNo)
        {
            //Remove all ProntoPage that aren't associated with the agent's prontomodule
            if (agentProntoNo != 0)
            {
                // The filter uses DataTable.Select expression syntax with the agent's number
                // formatted into the expression string.
                var result = ds.Tables[0].Select($"(ProntoNo <> {agentProntoNo} AND ProntoNo <> 0)");
                if (result.Count() > 0)
                {
                    foreach (var row in result)
                        row.Delete();
                    // AcceptChanges removes the rows marked deleted from the Rows collection;
                    // without it they would stay in Rows, and reading their columns in the
                    // builders would throw DeletedRowInaccessibleException.
                    ds.Tables[0].AcceptChanges();
                }
            }
            return ds;
        }
        /// <summary>
        /// Return a tree structure of all dialers
        /// </summary>
        static IList<FolderDTO> BuildProntoOnlyTree(Translator translator, string language, DataSet ds, IList<FolderDTO> projectsTree)
        {
            // Builds one top-level FolderType 2 node per distinct ProntoNo. For example, rows (3,
            // "Automatic"), (3, "Manual") and (null, null) give a folder with Id 3 named with the
            // translated automatic-dialer label plus " #3", and a folder with Id 0 named with the
            // bare CATI label. The second row adds nothing because a node with Id 3 already
            // exists, so the first row's dialer type names the folder.
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                //Add Pronto
                int prontoNo = 0;
                string lable = GetDialerTypeLabel("");
                string displayLabel = translator.GetStringTranslated(lable, language);

                // Both columns must be present for a numbered folder; a row with only one of them
                // is grouped into the Id 0 folder.
                if (row["DialerType"] != DBNull.Value && row["ProntoNo"] != DBNull.Value)
                {
                    prontoNo = Convert.ToInt32(row["ProntoNo"]);
                    displayLabel = translator.GetStringTranslated(lable, language);
                    lable = GetDialerTypeLabel((string)row["DialerType"]);
                    displayLabel = translator.GetStringTranslated(lable, language) + " #" + prontoNo;
                }

                //Add a modules
                if (!projectsTree.Any(x => x.Id == prontoNo))
                {
                    // Duplicates are found by Id alone through a linear scan of the list, so the
                    // work grows with rows times nodes.
                    projectsTree.Add(new FolderDTO
                    {
                        FolderType = 2,
                        Name = displayLabel,
                        Id = prontoNo,
                        ParentId = null
                    });
                }
            }
            return projectsTree;
        }

        /// <summary>
        /// Emits one top-level FolderType 1 node per distinct ProjectId, and the first row for a
        /// project supplies its name. Rows missing ProjectId or ProjectName are skipped, and
        /// translator and language are not read here.
        /// </summary>
        static IList<FolderDTO> BuildProjectOnlyTree(Translator translator, string language, DataSet ds, IList<FolderDTO> projectsTree)
        {
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                if (row["ProjectId"] != DBNull.Value && row["ProjectName"] != DBNull.Value)
                {
                    int projectId = Convert.ToInt32(row["ProjectId"]);
                    string projectName = row["ProjectName"].ToString();
                    if (!projectsTree.Any(x => x.Id == projectId))
                    {
                        projectsTree.Add(new FolderDTO
                        {
                            FolderType = 1,
                            Name = projectName,
                            Id = projectId,
                            ParentId = null
                        });
                    }
                }
            }
            return projectsTree;
        }

        /// <summary>
        /// Produces dialer folders (FolderType 2, ParentId null) with their projects as FolderType
        /// 1 children whose ParentId is the ProntoNo. The folder for ProntoNo 0 is held in misc and
        /// appended after the loop.
        /// </summary>
        static IList<FolderDTO> BuildProntoProjectTree(Translator translator, string language, DataSet ds, IList<FolderDTO> projectsTree)
        {
            // Reassigned each time a row ends with ProntoNo 0, so the label of the last such row
            // wins; with no such row, no Id 0 folder is added.
            FolderDTO misc = null;

            foreach (DataRow row in ds.Tables[0].Rows)
            {
                int projectId = 0;
                int prontoNo = 0;
                int prontomoduleType = -1;
                int isSystemModule = 0;
                string projectName = "";
                string dialerType = "";
                string lable = GetDialerTypeLabel(dialerType);
                string displayLabel = translator.GetStringTranslated(lable, language);

                // IsSystemModule is read only when the result has that column; otherwise the row
                // counts as a normal module.
                if (row.Table.Columns.Contains("IsSystemModule"))
                {
                    isSystemModule = Convert.ToInt32(row["IsSystemModule"]);
                }

                //Add a modules
                if (row["ProjectId"] != DBNull.Value && row["ProjectName"] != DBNull.Value)
                {
                    projectId = Convert.ToInt32(row["ProjectId"]);
                    projectName = row["ProjectName"].ToString();

                    // Dialer data is read only for rows that also have a project, so a row with a
                    // dialer but no ProjectId still ends in the Id 0 branch below.
                    if (row["ProntoNo"] != DBNull.Value && row["DialerType"] != DBNull.Value)
                    {
                        prontoNo = Convert.ToInt32(row["ProntoNo"]);
                        prontomoduleType = Convert.ToInt32(row["ProntoModuleType"]);
                        dialerType = (string)row["DialerType"];
                        lable = GetDialerTypeLabel(dialerType);
                        displayLabel = translator.GetStringTranslated(lable, language) + " #" + prontoNo;

                        // An extra project node with ParentId 0 is added once per project for rows
                        // that have a CatiModuleId and are not system modules; ParentId 0 matches
                        // the Id of the misc folder when that folder exists. Example: ProjectId
                        // 10, ProntoNo 3, CatiModuleId set and IsSystemModule 0 give project 10
                        // under 0, folder 3, and project 10 under 3.
                        if ((row["CatiModuleId"] != DBNull.Value) && (isSystemModule == 0) && (!projectsTree.Any(x => x.Id == projectId && x.ParentId == 0)))
                        {
                            projectsTree.Add(new FolderDTO
                            {
                                FolderType = 1,
                                Name = projectName,
                                Id = projectId,
                                ParentId = 0,
                                ProntoModuleType = prontomoduleType,
                                ProntoDialerType = dialerType
                            });
                        }
                    }
                }

                //Add ProntoFolder
                if (prontoNo == 0)
                {
                    // Rows whose dialer is unknown share this Id 0 folder named with the CATI
                    // label; it is built here but not listed until the loop ends.
                    misc = new FolderDTO
                    {
                        FolderType = 2,
                        Name = displayLabel,
                        Id = prontoNo,
                        ParentId = null
                    };
                }
                else if (!projectsTree.Any(x => x.Id == prontoNo))
                {
                    // Each ProntoNo gets one folder, carrying the module type and dialer type of
                    // the first row that names it.
                    projectsTree.Add(new FolderDTO
                    {
                        FolderType = 2,
                        Name = displayLabel,
                        Id = prontoNo,
                        ParentId = null,
                        ProntoModuleType = prontomoduleType,
                        ProntoDialerType = dialerType
                    });
                }

                //Add Projects
                if (!projectsTree.Any(x => x.Id == projectId && x.ParentId == prontoNo))
                {
                    // A project is listed once per parent, so the same project can appear under
                    // several dialer folders. Rows with no project add a node with Id 0 and an
                    // empty name under their folder.
                    projectsTree.Add(new FolderDTO
                    {
                        FolderType = 1,
                        Name = projectName,
                        Id = projectId,
                        ParentId = prontoNo
                    });
                }
            }
            // Appending misc last places the Id 0 folder after every numbered folder and every
            // child node in the list.
            if (misc != null)
            {
                projectsTree.Add(misc);
            }
            return projectsTree;
        }

        /// <summary>
        /// Inverts the previous view: projects are top-level FolderType 1 nodes, and each dialer
        /// serving a project is a FolderType 2 child whose ParentId is the ProjectId. A row with a
        /// project but no dialer data gives a child with Id 0 and the bare CATI label. Example:
        /// rows (10, 3 Automatic) and (10, 4 Manual) give project 10 with two children, Id 3 and Id
        /// 4.
        /// </summary>
        static IList<FolderDTO> BuildProjectProntoTree(Translator translator, string language, DataSet ds, IList<FolderDTO> projectsTree)
        {
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                int projectId = 0;
                int prontoNo = 0;
                string projectName = "";

                string lable = GetDialerTypeLabel("");
                string displayLabel = translator.GetStringTranslated(lable, language);

                //Add a modules
                if (row["ProjectId"] != DBNull.Value && row["ProjectName"] != DBNull.Value)
                {
                    projectId = Convert.ToInt32(row["ProjectId"]);
                    projectName = row["ProjectName"].ToString();
                    
                    if (row["ProntoNo"] != DBNull.Value && row["DialerType"] != DBNull.Value)
                    {
                        prontoNo = Convert.ToInt32(row["ProntoNo"]);
                        lable = GetDialerTypeLabel((string)row["DialerType"]);
                        displayLabel = translator.GetStringTranslated(lable, language) + " #" + prontoNo;
                    }
                }

                //Add Projects
                if (!projectsTree.Any(x => x.Id == Convert.ToInt32(row["ProjectId"])))
                {
                    projectsTree.Add(new FolderDTO
                    {
                        FolderType = 1,
                        Name = projectName,
                        Id = projectId,
                        ParentId = null
                    });
                }

                //Add ProntoFolder
                if (!projectsTree.Any(x => x.Id == prontoNo && x.ParentId == projectId))
                {
                    // Folder nodes are unique per pair of ProntoNo and ProjectId, so one dialer
                    // shared by two projects appears under each.
                    projectsTree.Add(new FolderDTO
                    {
                        FolderType = 2,
                        Name = displayLabel,
                        Id = prontoNo,
                        ParentId = projectId
                    });
                }
            }
            return projectsTree;
        }

        #region Query the Store Proc and create the project tree
        /// <summary>
        /// Returns the raw result of VX_sp_GetAgentProjectList for the agent, or null when an
        /// argument is missing or the call fails. projectId and prontoId default to -1 and are
        /// passed to the procedure unchanged. The caller owns the returned DataSet, and its
        /// system-module names are already translated.
        /// </summary>
        public static DataSet GetModulesPerAgent(string _cnxString, string _language, string _context, string _userName, bool catiOnly, int projectId = -1, int prontoId = -1)
        {
            DataSet dataSet = null;

            VxDbClient dbClient = null;
            try
            {
                // These three checks return before a client is created, so the finally block has
                // nothing to dispose, and the debug log and renaming below are skipped.
                if (string.IsNullOrEmpty(_cnxString))
                {
                    VxLogger.Instance.LogMessage("Torrira.ReadOnly.Projects.GetModulesPerAgent: Missing connection string.");
                    return null;
                }
                if (string.IsNullOrEmpty(_context))
                {
                    VxLogger.Instance.LogMessage("Torrira.ReadOnly.Projects.GetModulesPerAgent: Missing context.");
                    return null;
                }
                if (string.IsNullOrEmpty(_userName))
                {
                    VxLogger.Instance.LogMessage("Torrira.ReadOnly.Projects.GetModulesPerAgent: Missing user name.");
                    return null;
                }

                dbClient = new VxDbClient(VxDbType.Sql, _cnxString);

                // Parameter names must match those the stored procedure declares, and the array
                // size must match the five entries filled below.
                VxDbParameter[] parameters = new VxDbParameter[5];
                parameters[0] = new VxDbParameter(VxDbType.Sql, "@ContextName", _context);
                parameters[1] = new VxDbParameter(VxDbType.Sql, "@UserName", _userName);
                parameters[2] = new VxDbParameter(VxDbType.Sql, "@CATIOnly", catiOnly);
                parameters[3] = new VxDbParameter(VxDbType.Sql, "@ProjectId", projectId);
                parameters[4] = new VxDbParameter(VxDbType.Sql, "@ProntoId", prontoId);
                try
                {
                    // A failure here is logged with the procedure name and turned into a null
                    // DataSet, which the next block reports.
                    dataSet = dbClient.ExecuteStoredProc("[VX_sp_GetAgentProjectList]", parameters);
                }
                catch (Exception exception)
                {
                    VxLogger.Instance.LogError("Torrira.ReadOnly.Projects.GetModulesPerAgent, Exception in: VX_sp_GetAgentProjectList.", exception);
                    dataSet = null;
                }

                // Each input is logged at message level so a failing call can be matched to the
                // arguments used.
                if (dataSet == null)
                {
                    VxLogger.Instance.LogMessage("Torrira.ReadOnly.Projects.GetModulesPerAgent, can't execute Store proc: VX_sp_GetAgentProjectList. Database access problem");

                    VxLogger.Instance.LogMessage(string.Format("Torrira.ReadOnly.Projects.GetModulesPerAgent:            Context: '{0}'", _context));
                    VxLogger.Instance.LogMessage(string.Format("Torrira.ReadOnly.Projects.GetModulesPerAgent:           UserName: '{0}'", _userName));
                    VxLogger.Instance.LogMessage(string.Format("Torrira.ReadOnly.Projects.GetModulesPerAgent:           ProjectId: '{0}'", projectId));
                    VxLogger.Instance.LogMessage(string.Format("Torrira.ReadOnly.Projects.GetModulesPerAgent:           ProntoId: '{0}'", prontoId));
                }
            }
            catch (Exception exception)
            {
                VxLogger.Instance.LogError("Torrira.ReadOnly.Projects.GetModulesPerAgent exception: " + exception.ToString());
                if (dataSet != null)
                {
                    dataSet.Clear();
                    dataSet.Dispose();
                }
                dataSet = null;
            }
            finally
            {
                // Disposal runs on every path that created a client, including exceptions.
                if (dbClient != null)
                {
                    dbClient.Dispose();
                    dbClient = null;
                }
            }
            // The row count for the debug log is read from the first table, and 0 is logged when
            // no DataSet came back.
            int rownum = (dataSet != null) ? dataSet.Tables[0].Rows.Count : 0;
            VxLogger.Instance.LogDebugInfo(string.Format("GetModulesPerAgent> calling store procedure VX_sp_GetAgentProjectList( {0},{1},{2},{3},{4}) -- table row counts: {5}",
                _context, _userName, catiOnly, projectId, prontoId, rownum));
            // Renaming works only on the in-memory rows, so it runs after the client is disposed;
            // a null DataSet makes it return at once.
            ChangeSystemModuleName(dataSet, _cnxString, _language);
            return dataSet;
        }
        #endregion

        #region Handle the assignment
        /// <summary>
        /// Loads the agent's assignments through Vx_sp_GetInterviewerAssignments and maps each row
        /// of the first table with AgentAssignmentEntity.Map, in the order the procedure returns
        /// them. A failed call is logged and gives an empty list, not null.
        /// </summary>
        public static List<AgentAssignmentEntity> GetAgentSPAssignments(string _cnxString, uint _agentId)
        {
            VxDbParameter[] parameters = new VxDbParameter[1];

            List<AgentAssignmentEntity> list = new List<AgentAssignmentEntity>();


            // The uint id is cast to int for the SQL parameter; in an unchecked context, values
            // above int.MaxValue wrap to negative numbers, so 4294967295 becomes -1.
            int AgentId = (int)_agentId;

            parameters[0] = new VxDbParameter(VxDbType.Sql, "@interviewerId", AgentId);

            DataSet dataSet = new DataSet();
            try
            {
                VxDbClient dbClient = new VxDbClient(VxDbType.Sql, _cnxString);
                dataSet = dbClient.ExecuteStoredProc("[Vx_sp_GetInterviewerAssignments]", parameters);
            }
            catch (Exception exception)
            {
                VxLogger.Instance.LogError("Torrira.ReadOnly.Projects.GetAgentSPAssignments, Exception in: GetAgentSPAssignments", exception);
                dataSet = null;
            }

            if (dataSet != null)
                foreach (DataRow row in dataSet.Tables[0].Rows)
                {
                    // Each row is traced with its ProntoModuleId and CatiModuleId, so those
                    // columns must exist in the result.
                    VxLogger.Instance.LogTrace(string.Format("GetAgentAssigments> Adding ProntoModule {0} and CatiModuleId {1}",
                        row["ProntoModuleId"], row["CatiModuleId"]));
                    list.Add(AgentAssignmentEntity.Map(row));
                }

            return list;
        }

        /// <summary>
        /// Reads one agent's AgentAssignment rows directly from the TorriraSystem database, sorted
        /// by ascending Priority so the list keeps that order. A missing connection string returns
        /// null, while a query failure is logged and gives an empty list.
        /// </summary>
        public static List<AgentAssignmentEntity> GetAgentAssignments(string _cnxString, uint _agentId)
        {
            DataSet dataSet = new DataSet();
            List<AgentAssignmentEntity> list= new List<AgentAssignmentEntity>();

            VxDbClient dbClient = null;
            try
            {
                if (string.IsNullOrEmpty(_cnxString))
                {
                    VxLogger.Instance.LogMessage("Torrira.ReadOnly.Projects.GetAgentAssignments: Missing connection string.");
                    return null;
                }

                dbClient = new VxDbClient(VxDbType.Sql, _cnxString);

                try
                {
                    dbClient.OpenConnection();
                    // The connection is opened explicitly before ExecuteQuery, and the unsigned
                    // agent id is formatted into the query text.
                    dataSet = dbClient.ExecuteQuery(string.Format("Select * FROM [TorriraSystem].[dbo].[AgentAssignment] WHERE AgentId = {0} order by Priority ASC", _agentId));


                }
                catch (Exception exception)
                {
                    VxLogger.Instance.LogError("Torrira.ReadOnly.Projects.GetAgentAssignments, Exception in: ", exception);
                    dataSet = null;
                }

                if (dataSet == null)
                {
                    VxLogger.Instance.LogMessage("Torrira.ReadOnly.Projects.GetAgentAssignments, can't execute. Database access problem");
                    VxLogger.Instance.LogMessage(string.Format("Torrira.ReadOnly.Projects.GetAgentAssignments:           Agent Id: '{0}'", _agentId));
                }
            }
            catch (Exception exception)
            {
                VxLogger.Instance.LogError("Torrira.ReadOnly.Projects.GetAgentAssignments exception: " + exception.ToString());
                if (dataSet != null)
                {
                    dataSet.Clear();
                    dataSet.Dispose();
                }
                list = null;
            }
            finally
            {
                if (dbClient != null)
                {
                    dbClient.Dispose();
                    dbClient = null;
                }
            }

            if (dataSet != null)
            {
                foreach (DataRow row in dataSet.Tables[0].Rows)
                {
                    // Unlike GetAgentSPAssignments, each row is written at message level rather
                    // than trace level.
                    VxLogger.Instance.LogMessage(string.Format("GetAgentAssigments> Adding ProntoModule {0} and CatiModuleId {1}",
                        row["ProntoModuleId"], row["CatiModuleId"]));

                    list.Add(AgentAssignmentEntity.Map(row));
                }
            }
            return list;
        }

         /// <summary>
         /// Returns every AgentAssignment row, for all agents, created strictly after the given
         /// moment. The text may be wrapped in single quotes, which are trimmed before parsing. An
         /// unparsable or null value raises FormatException inside the inner try, which logs it and
         /// yields an empty list.
         /// </summary>
         public static List<AgentAssignmentEntity> GetAgentAssignmentsFromDate(string _cnxString, string szDate)
        {
            DataSet dataSet = new DataSet();
            List<AgentAssignmentEntity> list = new List<AgentAssignmentEntity>();

            VxDbClient dbClient = null;
            try
            {
                if (string.IsNullOrEmpty(_cnxString))
                {
                    VxLogger.Instance.LogMessage("Torrira.ReadOnly.Projects.GetAgentAssignments: Missing connection string.");
                    return null;
                }

                dbClient = new VxDbClient(VxDbType.Sql, _cnxString);

                try
                {
                    dbClient.OpenConnection();
                    DateTime creationDate;
                    // TryParse uses the current culture, so the accepted day and month order
                    // depends on the machine's settings.
                    if (!DateTime.TryParse((szDate ?? string.Empty).Trim('\''), out creationDate))
                    {
                        throw new FormatException("Invalid creation date: " + szDate);
                    }
                    // The parsed value is rewritten in an invariant sortable form with
                    // milliseconds, so the SQL literal does not depend on culture.
                    dataSet = dbClient.ExecuteQuery(string.Format("Select * FROM [TorriraSystem].[dbo].[AgentAssignment] WHERE CreationDate > '{0}'",
                        creationDate.ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture)));

                }
                catch (Exception exception)
                {
                    VxLogger.Instance.LogError("Torrira.ReadOnly.Projects.GetAgentAssignments, Exception in: ", exception);
                    dataSet = null;
                }
            }
            catch (Exception exception)
            {
                VxLogger.Instance.LogError("Torrira.ReadOnly.Projects.GetAgentAssignments exception: " + exception.ToString());
                if (dataSet != null)
                {
                    dataSet.Clear();
                    dataSet.Dispose();
                }
                list = null;
            }
            finally
            {
                if (dbClient != null)
                {
                    dbClient.Dispose();
                    dbClient = null;
                }
            }

            if (dataSet != null)
            {
                foreach (DataRow row in dataSet.Tables[0].Rows)
                {
                    // There is no per-row logging and no ORDER BY here, so the list order is
                    // whatever the database returns.
                    list.Add(AgentAssignmentEntity.Map(row));
                }
            }
            return list;
        }
        #endregion

        #region Translation
        /// <summary>
        /// Replaces ProjectName, in place, on every first-table row whose IsSystemModule is 1 with
        /// the translated system-modules label. The Translator is created only when the first such
        /// row is found, so results without system modules never build one. Select needs the
        /// IsSystemModule column to exist in the first table.
        /// </summary>
        public static void ChangeSystemModuleName(DataSet ds, string cnxString, string language)
        {
            if (ds == null || ds.Tables.Count == 0)
            {
                return;
            }
            Translator translator = null;
            foreach (DataRow row in ds.Tables[0].Select("(IsSystemModule = 1)"))
            {
                translator = translator == null ? new Translator(cnxString) : translator;
                row["ProjectName"] = translator.GetStringTranslated("##GLobal_SystemModules##", language);
            }
            // AcceptChanges turns the edited names into original values, so the DataSet reports no
            // pending changes to later code.
            if (ds.HasChanges())
            {
                ds.Tables[0].AcceptChanges();
            }
        }
        #endregion

        /// <summary>
        /// Runs sp_GetAdvFeatures for one module and returns its DataSet as is. It returns null
        /// when the connection string is empty, the id is 0, or the call fails; otherwise the
        /// caller owns the result.
        /// </summary>
        public static DataSet GetAdvancedFeatureParameters(string _cnxString, uint _prontoId)
        {
            DataSet dataSet = null;

            VxDbClient dbClient = null;
            try
            {
                if (string.IsNullOrEmpty(_cnxString))
                {
                    VxLogger.Instance.LogMessage("Torrira.ReadOnly.Projects.GetAdvancedFeatureParameters: Missing connection string.");
                    return null;
                }
                // The id is unsigned, so 0 is the only value rejected here.
                if (_prontoId == 0)
                {
                    VxLogger.Instance.LogMessage("Torrira.ReadOnly.Projects.GetAdvancedFeatureParameters: Missing cati module id.");
                    return null;
                }

                dbClient = new VxDbClient(VxDbType.Sql, _cnxString);

                VxDbParameter[] parameters = new VxDbParameter[1];
                // The uint id is cast to int for @ModuleId, with the same wrap above int.MaxValue
                // as the assignment lookup.
                parameters[0] = new VxDbParameter(VxDbType.Sql, "@ModuleId", (int)_prontoId);
               
                try
                {
                    dataSet = dbClient.ExecuteStoredProc("[sp_GetAdvFeatures]", parameters);
                }
                catch (Exception exception)
                {
                    VxLogger.Instance.LogError("Torrira.ReadOnly.Projects.GetAdvancedFeatureParameters, Exception in: sp_GetAdvFeatures.", exception);
                    dataSet = null;
                }
            }
            catch (Exception exception)
            {
                VxLogger.Instance.LogError("Torrira.ReadOnly.Projects.GetAdvancedFeatureParameters exception: " + exception.ToString());
                if (dataSet != null)
                {
                    dataSet.Clear();
                    dataSet.Dispose();
                }
                dataSet = null;
            }
            finally
            {
                if (dbClient != null)
                {
                    dbClient.Dispose();
                    dbClient = null;
                }
            }
           
            return dataSet;
        }


        /// <summary>
        /// Collects web-server details for a CATI module into a CatiModuleInfo using two queries on
        /// tblPages. The first query follows the module's WebStoreId to the web store, matches the
        /// store's WebServerId to a server's IntWebServerNo, and reads that server's Domain. The
        /// second query adds every Name/StaticValue pair of the web-store page. Failures are
        /// logged, and whatever was collected so far is returned.
        /// </summary>
        public static CatiModuleInfo GetIntWebURL(string _cnxString, uint _moduleId)
        {
            VxDbClient dbClient = null;
            string dbQuery = null;
            CatiModuleInfo cmi = new CatiModuleInfo();
            // Since the id is unsigned, only 0 takes the else branch.
            if (_moduleId > 0)
            {
                try
                {
                    ////This SQL request returns the URL and IDs for the WebServer on which the cati module is
                    dbClient = new VxDbClient(VxDbType.Sql, _cnxString);
                    // The first join turns the store's numeric k_Id into trimmed text because the
                    // module page keeps the link as a string in StaticValue.
                    dbQuery = " SELECT urlpg.[StaticValue] as Url," +
                    "iwpg.[StaticValue] AS IntWebServerId," +
                    " storpg.[k_Id] as webstoreId" +
                    " FROM [tblPages] AS catipg" +
                    " INNER JOIN [tblPages] AS storpg ON LTRIM(STR(storpg.[k_Id]))=catipg.[StaticValue]" +
                    " INNER JOIN [tblPages] AS iwpg ON iwpg.[StaticValue]=storpg.[StaticValue]" +
                    " INNER JOIN [tblPages] AS urlpg ON urlpg.[k_Id]=iwpg.[k_Id]" +
                    " WHERE catipg.[k_Id]=" + _moduleId.ToString() + " AND catipg.[Name]='WebStoreId' AND storpg.[Name]='WebServerId' AND iwpg.[Name]='IntWebServerNo' AND iwpg.[Kind]=10011 AND urlpg.[Name]='Domain'";

                    VxDataReader reader = dbClient.ExecuteReader(dbQuery);

                    if (reader == null || !reader.HasRows)
                    {
                        VxLogger.Instance.LogError("Torrira.ReadOnly.Projects.GetIntWebURL error: Invalid scalar returned for CATIModuleId = " + _moduleId.ToString() + ". Is there any WebSpace associated with the project ?");
                        return cmi;
                    }

                    // Keys come from reader.GetName, so the aliases Url, IntWebServerId and
                    // webstoreId are the keys callers look up; renaming an alias changes the key.
                    while (reader.Read())
                    {
                        cmi.Add(reader.GetName(0), reader.GetString(0));
                        cmi.Add(reader.GetName(1), reader.GetString(1));
                        cmi.Add(reader.GetName(2), reader.GetInt32(2));
                    }

                    // The store id read above feeds the second query, with 0 passed to Get as the
                    // fallback. The first reader is closed before the second is opened on the same
                    // client.
                    dbQuery = " SELECT Name , StaticValue FROM [tblPages] where K_id =" + cmi.Get("webstoreId", 0);
                    reader.Close();
                    reader = dbClient.ExecuteReader(dbQuery);

                    while (reader.Read())
                    {
                        cmi.Add(reader.GetString(0), reader.GetString(1));
                    }

                }
                catch (Exception exception)
                {
                    VxLogger.Instance.LogError(string.Format("Torrira.ReadOnly.Projects.GetIntWebURL exception : {0}", exception.Message));
                }
                finally
                {
                    if (dbClient != null)
                    {
                        dbClient.Dispose();
                        dbClient = null;
                    }
                }
            }
            else
            {
                try
                {
                    // Frame 1 is the caller of GetIntWebURL, so the log names the method that
                    // passed the zero id; if reading the frame fails, the catch logs the error
                    // without the name.
                    StackTrace stackTrace = new StackTrace();
                    var frame = 1;
                    var methodName = stackTrace.GetFrame(frame).GetMethod().Name;
                    VxLogger.Instance.LogError("Torrira.ReadOnly.Projects.GetIntWebURL error: Invalid  CATIModuleId = " + _moduleId.ToString() + ", called from: " +methodName);
                }
                catch(Exception exception)
                {
                    VxLogger.Instance.LogError("Torrira.ReadOnly.Projects.GetIntWebURL error: Invalid  CATIModuleId = " + _moduleId.ToString() + " -- "+ "error: "+ exception.Message);
                }
                
            }
            return cmi;
        }

        /// <summary>
        /// Preloads s_ListOfWebSpace with every IntWebServerNo-to-Domain pair found on pages of
        /// Kind 10011. It returns false when nothing is found or the query fails, and true
        /// otherwise, even when every row was skipped.
        /// </summary>
        public static bool GetAllIntWebURL(string _cnxString)
        {
            VxDbClient dbClient = null;
            string dbQuery = null;
           
            try
            {
                ////This SQL request returns the URL and IDs for the WebServer on which the cati module is
                dbClient = new VxDbClient(VxDbType.Sql, _cnxString);
                dbQuery = "SELECT tblPages.[StaticValue], tbl.[StaticValue] FROM [tblPages] INNER JOIN [tblPages] AS  tbl ON tbl.k_Id = tblPages.k_Id WHERE tblPages.[Kind]=10011 AND tblPages.[Name]='Domain' AND tbl.[Name]='IntWebServerNo'";
            
                VxDataReader reader = dbClient.ExecuteReader(dbQuery);

                // A result with no rows counts as a failure and leaves the cache unchanged.
                if (reader == null || !reader.HasRows)
                {
                    VxLogger.Instance.LogError("Torrira.ReadOnly.Projects.GetAllIntWebURL error. Is there any WebSpace associated with the project ?");
                    return false;
                }

                while (reader.Read())
                {
                    int intWeserNo = 0;
                    // Server numbers are stored as text, and rows whose number does not parse as
                    // an int are skipped.
                    if (int.TryParse(reader.GetString(1) ,out intWeserNo))
                    {
                        string weserNoUrl = reader.GetString(0);
                        // Existing entries are kept, so calling this again only adds new numbers
                        // and never refreshes a changed domain.
                        if (! s_ListOfWebSpace.ContainsKey(intWeserNo) )
                        {
                            s_ListOfWebSpace.Add(intWeserNo ,weserNoUrl);  //keep : <IntWebServerNo, Domain>
                                VxLogger.Instance.LogError(string.Format("Torrira.ReadOnly.Projects.GetAllIntWebURL servNo : {0}, {1}", intWeserNo, weserNoUrl));
                        }
                    }
                }
             
                return true;
               
            }
            catch (Exception exception)
            {
                VxLogger.Instance.LogError(string.Format("Torrira.ReadOnly.Projects.GetIntWebURL exception : {0}", exception.Message));
                return false;
            }
            finally
            {
                if (dbClient != null)
                {
                    dbClient.Dispose();
                    dbClient = null;
                }
            }
            
        }

        /// <summary>
        /// Return the url of the IntWeb server with the given number
        /// </summary>
        public static string GetIntWebURLByNo(string _cnxString, uint _intWebNo)
        {
            // Always queries the database, never the cache: it reads the Domain page of the server
            // object of Type 7 whose IntWebServerNo page equals the given number, compared as
            // quoted text. A Domain value D returns D followed by "/Intweb.dll"; a missing value
            // or any exception returns the empty string.
            VxDbClient dbClient = null;
            string dbQuery = null;

            try
            {
                dbClient = new VxDbClient(VxDbType.Sql, _cnxString);
                dbQuery =
                "SELECT intwebpg.[StaticValue] " +
                "FROM [tblObjects] AS srv " +
                "INNER JOIN [tblPages] AS srvpg ON srvpg.[k_Id]=srv.[k_Id] " +
                "INNER JOIN [tblPages] AS intwebpg ON srvpg.[k_Id]=intwebpg.[k_Id] " +
                "WHERE srv.[Type]=7 AND intwebpg.[Name]='Domain' AND srvpg.[Name]='IntWebServerNo' " +
                "AND srvpg.[StaticValue]=" + string.Format("'{0}'", _intWebNo);

                object o = dbClient.RetrieveScalar(dbQuery);

                if (o == null || DBNull.Value == o)
                {
                    VxLogger.Instance.LogError("Torrira.ReadOnly.Projects.GetIntWebURL error: Invalid scalar returned for _intWebNo = " + _intWebNo.ToString());
                    return string.Empty;
                }

                return o.ToString() + "/Intweb.dll";

            }
            catch (Exception exception)
            {
                VxLogger.Instance.LogError(string.Format("Torrira.ReadOnly.Projects.GetIntWebURLByNo exception : {0}", exception.Message));
                return string.Empty;
            }
            finally
            {
                if (dbClient != null)
                {
                    dbClient.Dispose();
                    dbClient = null;
                }
            }
        }

        /// <summary>
        /// Uses the cached URL for the module when there is one and does nothing else in that case.
        /// Otherwise it queries the module's web-server info, records a server number for the
        /// module through KeepCatiWebServerNo, and adds that number with the url to
        /// s_ListOfWebSpace if the number is not there yet.
        /// </summary>
        public static void ReloadCatiInfo(uint catiId, string _cnxString)
        {
            string url = GetIntWebUrlByCati(catiId);
            int intWebId = 0;

            // An empty string from the cache means either the module or its server number has no
            // entry.
            if (url.Length == 0)
            {
                CatiModuleInfo m = GetIntWebURL(_cnxString, catiId);
                if (intWebId == 0)
                {
                    VxLogger.Instance.LogDebug(string.Format("Torrira.ReadOnly.Projects.ReloadCatiInfo IntWebServerId is 0"));
                }
                KeepCatiWebServerNo(catiId, intWebId);
                if (!s_ListOfWebSpace.ContainsKey(intWebId))
                {
                    s_ListOfWebSpace.Add(intWebId, url);
                    VxLogger.Instance.LogDebug(string.Format("Torrira.ReadOnly.Projects.ReloadCatiInfo IntWebServerId : {0}, {1}", intWebId, url));
                }
            }
        }
        /// <summary>
        /// Static map from CATI module id to IntWebServerNo, shared process-wide; together with
        /// s_ListOfWebSpace, it lets GetIntWebUrlByCati turn a module id into a URL without a
        /// database call.
        /// </summary>
        private static Dictionary<uint, int> s_ListOfIntWebNoPerCati = new Dictionary<uint, int>();

        /// <summary>
        /// Records the first server number seen for a module and ignores later ones for the same
        /// module; it always returns true.
        /// </summary>
        public static bool KeepCatiWebServerNo(uint catiModule, int WebServNo)
        {
            if (!s_ListOfIntWebNoPerCati.ContainsKey(catiModule))
            {
                s_ListOfIntWebNoPerCati.Add(catiModule, WebServNo);
            }
            return true;
        }

        /// <summary>
        /// Two-step lookup from module to server number, then from server number to URL, returning
        /// the empty string when either step finds no entry. Example: with module 12 mapped to 3
        /// and 3 mapped to a URL, the call returns that URL; with no mapping for module 12, it
        /// returns "".
        /// </summary>
        public static string GetIntWebUrlByCati(uint catiId)
        {
            string url = "";
            if (s_ListOfIntWebNoPerCati.ContainsKey(catiId))
            {
                int cs_IntSrvNo = s_ListOfIntWebNoPerCati[catiId];
                if (s_ListOfWebSpace.ContainsKey(cs_IntSrvNo))
                {
                    url = s_ListOfWebSpace[cs_IntSrvNo];
                }
            }
            return url;
        }


        #endregion
        #endregion
    }
}
