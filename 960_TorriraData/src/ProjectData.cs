/*
 * Provides data access for projects, agents, quotas, cases, mappings and respondent filters. Each
 * method gets its own connection, either to the main database through DataManager or to a project
 * database found from the project id. It then runs a stored procedure or SQL text, returns a
 * scalar, DataTable or DataSet, and closes the connection in a finally or using block.
 * Project-level calls first resolve the target through GetProjectDatabaseId,
 * GetProjectDatabaseName or GetProjectDatabaseConnection, so the main database is always queried
 * before a project database. Beyond reads, the class creates and upgrades project databases
 * through DBManager. It also merges client-collected case data into a project database inside one
 * caller-supplied transaction. No instance state is held; all data flows through parameters, out
 * and ref arguments, and return values.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using NLog;
using Torrira.Common.DatabaseManager.DBManagement;
using Torrira.Common.DataAccessLayer;

namespace Torrira.Data
{
    /// <summary>
    /// Project class manager
    /// </summary>
    public class ProjectData
    {
        #region Init

        /// <summary>
        /// Default constructor
        /// </summary>
        protected ProjectData()
        {
        }

        /// <summary>
        /// Create a instance of the project manager
        /// </summary>
        /// <returns>Ther project manager instance</returns>
        internal static ProjectData CreateInstance()
        {
            // The constructor is protected, so code outside this class and its subclasses can only
            // get an instance through this internal factory. Many of the public data methods are
            // virtual, which lets a subclass replace individual queries while keeping the rest.
            return new ProjectData();
        }
        #endregion
        #region Project database methods

        /// <summary>
        /// Retrive the project name given the project id.
        /// </summary>
        /// <param name="_projectId">Project id of the project</param>
        /// <returns>Project name string.</returns>
        public virtual string GetProjectName(int _projectId)
        {
            // Uses a new main-database connection. The scalar is cast straight to string, so the
            // procedure must return a text value. A missing project, seen as null or DBNull,
            // raises an exception rather than returning an empty name, and the finally block still
            // closes the connection.
            SqlConnection conn = DataManager.CreateNewConnection();
            try
            {
                SqlCommand cmd = new SqlCommand("VX_sp_GetProjectName", conn);
                cmd.Parameters.Add(new SqlParameter("@iProjectId", _projectId));
                cmd.CommandType = CommandType.StoredProcedure;
                conn.Open();
                object val = cmd.ExecuteScalar();
                if ((val != null) && (val != DBNull.Value))
                {
                    return (string)val;
                }
                else
                {
                    throw new Exception(string.Format("Could not get project name for project Id {0}", _projectId));
                }
            }
            finally
            {
                DataManager.CloseConnection(conn);
            }
        }

        /// <summary>
        /// Retrive the project database name given the project id
        /// </summary>
        /// <param name="_projectId">Project id of the project.</param>
        /// <returns>The project databse name string.</returns>
        public virtual string GetProjectDatabaseName(int _projectId)
        {
            // The name is built from the database id, not the project id. If
            // VX_sp_GetProjectDatabaseId yields 7 for project 42, the result is
            // "Torrira_Project_7". An unknown project makes GetProjectDatabaseId throw, so no name
            // is produced for it.
            int id = this.GetProjectDatabaseId(_projectId);
            return "Torrira_Project_" + id.ToString();
        }
        /// <summary>
        /// Get the Project Database id of the project id
        /// </summary>
        /// <param name="_projectId">Project id of the project.</param>
        /// <returns>The int value of the project database.</returns>
        public int GetProjectDatabaseId(int _projectId)
        {
            SqlConnection conn = DataManager.CreateNewConnection();
            try
            {
                SqlCommand cmd = new SqlCommand("VX_sp_GetProjectDatabaseId", conn);
                cmd.Parameters.Add(new SqlParameter("@iProjectId", _projectId));
                cmd.CommandType = CommandType.StoredProcedure;
                conn.Open();
                object val = cmd.ExecuteScalar();
                if ((val != null) && (val != DBNull.Value))
                {
                    int id;
                    // Parsing the value's text accepts any numeric type that prints as a whole
                    // number, such as a boxed int or a decimal 12. A null, DBNull or non-integer
                    // value falls through to the exception below rather than returning a default
                    // id.
                    if (int.TryParse(val.ToString(), out id))
                    {
                        return id;
                    }
                }
                throw new Exception(string.Format("Could not evaluate ProjectDatabaseId for project Id {0}", _projectId));
            }
            finally
            {
                DataManager.CloseConnection(conn);
            }
        }

        /// <summary>
        /// Create a project database from the project id.
        /// </summary>
        /// <param name="_projectId">Project id of the project.</param>
        public virtual void CreateProjectDatabase(int _projectId)
        {
            // Passes on a null collation. This overload chain always ends in
            // CreateProjectDatabase(string, string, bool) with a false _capi flag unless a caller
            // supplies one.
            this.CreateProjectDatabase(_projectId, null);
        }

        /// <summary>
        /// Crreate a project databsae from the project id and collation
        /// </summary>
        /// <param name="_projectId">Project id of the project.</param>
        /// <param name="_collation">Collation of the database</param>
        public virtual void CreateProjectDatabase(int _projectId, string _collation)
        {
            CreateProjectDatabase(_projectId, _collation, false);
        }

        /// <summary>
        /// Crreate a project databsae from the project id and collation
        /// </summary>
        /// <param name="_projectId">Project id of the project.</param>
        /// <param name="_collation">Collation of the database</param>
        public virtual void CreateProjectDatabase(int _projectId, string _collation, bool _capi)
        {
            // The database name is resolved before anything else. An unknown project id therefore
            // throws before pools are cleared or DBManager is created.
            this.CreateProjectDatabase(GetProjectDatabaseName(_projectId), _collation, _capi);
        }
        /// <summary>
        /// Create a project database given the project database name.
        /// </summary>
        /// <param name="_projectDatabaseName">Project database name of the database to create</param>
        public virtual void CreateProjectDatabase(string _projectDatabaseName)
        {
            // The string-based chain mirrors the id-based one: a null collation here, then a false
            // _capi flag in the two-argument overload, ending in the three-argument method.
            CreateProjectDatabase(_projectDatabaseName, null);
        }
        /// <summary>
        /// Create a project database given the project database name and collation
        /// </summary>
        /// <param name="_projectDatabaseName">Project database name of the database</param>
        /// <param name="_collation">Collation of the database</param>
        public virtual void CreateProjectDatabase(string _projectDatabaseName, string _collation, bool _capi)
        {
            // Pools are cleared before the name is checked, so this call has that effect even when
            // the name is null or empty and nothing else runs.
            Torrira.Common.DatabaseManager.DBManagement.DBManager.ClearAllPools();
            if (!string.IsNullOrEmpty(_projectDatabaseName))
            {
                //Remove the master catalog from the string builder, since only the project databse must be targetted.
                SqlConnectionStringBuilder connBuilder =
                    new SqlConnectionStringBuilder(DataManager.DBConnectionString);
                // The catalog of the main connection string is kept aside and later passed to
                // CreateDatabase. Server, user id and password are taken from the same string for
                // the DBManager that targets the project database name.
                string masterCatalog = connBuilder.InitialCatalog;
                // The script folder is resolved from the process's current directory, so the
                // result depends on where the process was started. The XML configuration file name
                // is handed to DBManager together with this folder.
                string pathToScripts = System.Environment.CurrentDirectory + @"\Database\Framework\TorriraProjectDatabaseScripts";
                string dbXMLConfigFile = "TorriraProject_Database.xml";


                DBManager m = new DBManager(connBuilder.DataSource, _projectDatabaseName, connBuilder.UserID, connBuilder.Password, pathToScripts, "", dbXMLConfigFile);

                // The bool returned by CreateDatabase is passed on to UpgradeDatabase with a fixed
                // label and the _capi flag, and application settings are updated afterwards. All
                // three calls run in this order on the same DBManager.
                bool dbCreated = m.CreateDatabase(masterCatalog, _collation);
                m.UpgradeDatabase("Application creation", dbCreated, _capi);
                m.UpdateApplicationSettings();
                // The manager is disconnected only if it is still connected, then disposed. An
                // exception in any earlier step leaves the method before either line runs.
                if (m.Connected)
                {
                    m.Disconnect();
                }
                m.Dispose();
            }
        }

        /// <summary>
        /// Create a project database given the project database name and collation
        /// </summary>
        /// <param name="_projectDatabaseName">Project database name of the database</param>
        /// <param name="_collation">Collation of the database</param>
        public virtual void CreateProjectDatabase(string _projectDatabaseName, string _collation)
        {
            CreateProjectDatabase(_projectDatabaseName, _collation, false);
        }
        /// <summary>
        /// Run a script against the project database.
        /// </summary>
        /// <param name="_projectId">Project id of the project database</param>
        /// <param name="_scriptPath">Script name of the sript file located in the project scripts subdirectory, found in the framework database directory</param>
        public virtual void ExecuteSpecificProjectScript(int _projectId, string _scriptPath)
        {
            string projectDbName = GetProjectDatabaseName(_projectId);
            SqlConnectionStringBuilder sqlBldr = new SqlConnectionStringBuilder(DataManager.DBConnectionString);
            // Null is passed for the script folder, so _scriptPath reaches ExecuteScript as given.
            // The empty string and the credentials are taken the same way as in
            // CreateProjectDatabase.
            DBManager m = new DBManager(sqlBldr.DataSource, projectDbName, sqlBldr.UserID, sqlBldr.Password, null, "");
            string lastScriptExecuted;
            // If Connect does not leave the manager connected, the script is not run and no error
            // is raised. The name returned through lastScriptExecuted is not used.
            m.Connect();
            if (m.Connected)
            {
                m.ExecuteScript(_scriptPath, out lastScriptExecuted);
                m.Disconnect();
            }
        }

        /// <summary>
        /// Reads the project database's stored connection string from the main database.
        /// GetProjectDatabaseConnection uses it whenever the main catalog is not voxcocapi.
        /// </summary>
        private string GetProjectDatabaseConnectionString(int _projectId)
        {
            SqlConnection conn = DataManager.CreateNewConnection();
            try
            {
                SqlCommand cmd = new SqlCommand("VX_sp_GetProjectConnectionString", conn);
                cmd.Parameters.Add(new SqlParameter("@ProjectId", _projectId));
                cmd.CommandType = CommandType.StoredProcedure;
                conn.Open();
                object val = cmd.ExecuteScalar();
                // A null or DBNull value means no connection string is stored for the project, and
                // an exception is raised.
                if ((val != null) && (val != DBNull.Value))
                {
                    SqlConnectionStringBuilder sqlConnectionStringBuilder = new SqlConnectionStringBuilder(val.ToString());
                    // Only the Password key is replaced, with the result of
                    // VxNetString.Util.Method_2 called with false. The other keys come back as
                    // stored, reformatted by the builder's ToString.
                    sqlConnectionStringBuilder.Password = VxNetString.Util.Method_2(sqlConnectionStringBuilder.Password, false);
                    return sqlConnectionStringBuilder.ToString();
                }
                throw new Exception(string.Format("Could not evaluate ProjectDatabaseId for project Id {0}", _projectId));
            }
            finally
            {
                DataManager.CloseConnection(conn);
            }
        }
        /// <summary>
        /// Retrieve a connection on the project database.
        /// </summary>
        /// <param name="_projectId">Project id of the project database.</param>
        /// <returns>The connection to the project database</returns>
        public virtual SqlConnection GetProjectDatabaseConnection(int _projectId)
        {
            //IF we are in Web Mode we return a slightly different connection string so manage it here.
            //in web version it doesnt have the user id field so that the webapplication current utilisator credentials are used.
            //also the Server address instead of the datasource.
            SqlConnectionStringBuilder conn = new SqlConnectionStringBuilder(DataManager.DBConnectionString);
            // The catalog check is case-insensitive through ToLower. In that mode the main
            // connection string is reused with only the catalog swapped to the name from
            // GetProjectDatabaseName, so credentials follow the main string. Otherwise the
            // per-project string stored in the main database is used. Either way the returned
            // connection is not open: callers open it or let a data adapter do so, and must close
            // it.
            if (conn.InitialCatalog.ToLower() == "voxcocapi")
            {
                string projectDbName = GetProjectDatabaseName(_projectId);
                conn.InitialCatalog = projectDbName;
                return new SqlConnection(conn.ToString());
            }
            return new SqlConnection(GetProjectDatabaseConnectionString(_projectId));
        }
        #endregion

        #region Questionnaire methods
        /// <summary>
        /// Retrieve a list of all questionnaires for the given project or module list, and whith last synchro date.
        /// </summary>
        /// <param name="_projectOrModuleIds">The list of project or modules Id to retrive questionnaire for. The integer valu of the projectId is used.</param>
        /// <param name="_lastSynchro">The date of the last synchronisation on the client's database.</param>
        /// <returns>A dataset containing 4 datatables containing the requested data.</returns>
        public virtual DataSet GetQuestionnaires(
            List<int> _projectOrModuleIds, DateTime _lastSynchro)
        {

            // Joins the ids into a comma list, for example [3, 5] gives "3,5". An empty list
            // yields an empty string, which is replaced by "0" below so the procedure always gets
            // a non-empty list.
            string projectOrModuleIds =
                string.Join(",", _projectOrModuleIds.ConvertAll(delegate
                (int _val) { return _val.ToString(); }).ToArray());

            if (string.IsNullOrEmpty(projectOrModuleIds))
            {
                projectOrModuleIds = "0";
            }

            SqlConnection conn = DataManager.CreateNewConnection();
            try
            {
                // The connection is still closed here. SqlDataAdapter.Fill opens it for the query
                // and closes it again, and the finally block then closes it once more through
                // DataManager.
                SqlDataAdapter da = new SqlDataAdapter(new SqlCommand("VX_sp_GetQuestionnaires", conn)
                {
                    Parameters = 
					    {
						    new SqlParameter("@nvcProjectOrModuleIds", projectOrModuleIds), 
                        new SqlParameter("@lastSyncDate", _lastSynchro)
					}
                ,
                    CommandType = CommandType.StoredProcedure
                });
                DataSet ds = new DataSet();
                da.Fill(ds);

                // Tables are renamed by position, so the procedure must return at least four
                // result sets in this order. With fewer, the indexer throws before the DataSet is
                // returned.
                ds.Tables[0].TableName = "Questionnaire";
                ds.Tables[1].TableName = "QuestionnaireInProjectOrModule";
                ds.Tables[2].TableName = "QuestionnaireInclude";
                ds.Tables[3].TableName = "QuestionnaireErrorMsg";
                return ds;
            }
            finally
            {
                DataManager.CloseConnection(conn);
            }
        }
        #endregion

        #region Agent data methods
        /// <summary>
        /// Get agent structure from agent id
        /// </summary>
        /// <param name="_agentId">Agent id</param>
        /// <returns>Dataset with 2 tables AgentProjectTree,ObjectPage</returns>
        public virtual DataSet GetAgentProjectTree(int _agentId)
        {
            // Each call is traced with the agent id under the "Torrira.Framework" logger before
            // the query runs.
            Logger logger = LogManager.GetLogger("Torrira.Framework");
            logger.Trace("GetAgentProjectTree _agentId={0}", _agentId);
            SqlConnection conn = DataManager.CreateNewConnection();
            try
            {
                SqlDataAdapter da = new SqlDataAdapter(new SqlCommand("VX_sp_GetAgentProjectTree", conn) { CommandType = CommandType.StoredProcedure, Parameters = { new SqlParameter("@iAgentId", _agentId) } });
                DataSet ds = new DataSet();
                da.Fill(ds);
                // The procedure must return at least two result sets: the first is named
                // AgentProjectTree and the second ObjectPage.
                ds.Tables[0].TableName = "AgentProjectTree";
                ds.Tables[1].TableName = "ObjectPage";
                return ds;
            }
            finally
            {
                DataManager.CloseConnection(conn);
            }
        }
        /// <summary>
        /// Get Responses and statums for agent respondents
        /// </summary>
        /// <param name="_projectId">Project container id</param>
        /// <param name="_caseNumbers">Case id list</param>
        /// <returns>Dataset with tables Respondent,Response,Stratum,Historic,Note</returns>
        public virtual DataSet GetCaseResponsesAndStatums(int _projectId, List<string> _caseNumbers)
        {
            // Builds a quoted list for one procedure parameter, for example ["A1", "B2"] gives
            // 'A1','B2'. An empty list sends '0' instead.
            string caseNumbers = "'0'";
            if (_caseNumbers.Count > 0)
            {
                caseNumbers = "'" + string.Join("','", _caseNumbers.ToArray()) + "'";
            }
            // Responses live in the project database, so the connection comes from
            // GetProjectDatabaseConnection and Fill opens and closes it.
            SqlConnection conn = GetProjectDatabaseConnection(_projectId);
            try
            {
                SqlDataAdapter da = new SqlDataAdapter(new SqlCommand("VX_sp_GetCaseResponsesAndStatums", conn) { CommandType = CommandType.StoredProcedure, Parameters = { new SqlParameter("@nvcCaseNumbers", caseNumbers) } });
                DataSet ds = new DataSet();
                da.Fill(ds);
                // Unlike GetQuestionnaires, each rename here checks the table count. A procedure
                // returning fewer result sets still yields a DataSet, with only the available
                // tables named.
                if (ds.Tables.Count > 0)
                {
                    ds.Tables[0].TableName = "Respondent";
                }
                if (ds.Tables.Count > 1)
                {
                    ds.Tables[1].TableName = "Response";
                    //Filter to remove all records, that must not be included in the synchronisation.
                    try
                    {
                        // Rows with empty content, empty opened text and type 0 are marked
                        // deleted, and AcceptChanges then removes them from the table. Any
                        // exception in this block, for example from the filter expression, is
                        // swallowed and the table is returned as it stands.
                        foreach (DataRow drErr in ds.Tables[1].Select("[RpsContent]='' AND [RpsOpened]='' AND [RpsType]=0"))
                        {
                            drErr.Delete();
                        }
                        ds.Tables[1].AcceptChanges();
                    }
                    catch
                    {
                    }
                }
                if (ds.Tables.Count > 2)
                {
                    ds.Tables[2].TableName = "Stratum";
                }
                if (ds.Tables.Count > 3)
                {
                    ds.Tables[3].TableName = "Historic";
                }
                if (ds.Tables.Count > 4)
                {
                    ds.Tables[4].TableName = "Note";
                }
                return ds;
            }
            finally
            {
                DataManager.CloseConnection(conn);
            }
        }
        /// <summary>
        /// Get the Appearance variables of a project.
        /// </summary>
        /// <param name="_projectId">Project container id</param>
        /// <returns>A datatable containing the project appearance variables</returns>
        public virtual DataTable GetAppearance(int _projectId)
        {
            // The connection is opened explicitly, so Fill leaves it open; the finally block
            // closes it. Only the first result set is kept.
            SqlConnection conn = GetProjectDatabaseConnection(_projectId);
            try
            {
                conn.Open();
                SqlDataAdapter da = new SqlDataAdapter(new SqlCommand("VX_sp_GetAllAppearance", conn) { CommandType = CommandType.StoredProcedure });
                DataTable dt = new DataTable();
                da.Fill(dt);
                return dt;
            }
            finally
            {
                DataManager.CloseConnection(conn);
            }
        }

        /// <summary>
        /// Save location for given list of cases in project database
        /// </summary>
        /// <param name="_caseListIds">List of case id to save location for</param>
        /// <param name="_projectId">Project container id</param>
        /// <param name="_caseLocation">location info to save</param>
        public virtual void SaveCasesLocation(List<string> _caseListIds, int _projectId, CaseLocations _caseLocation)
        {
            SqlConnection conn = GetProjectDatabaseConnection(_projectId);
            try
            {
                conn.Open();
                // The loop drains the caller's list. Each pass takes up to 10 ids from the front
                // through ExtractIdsToCSV and updates those rows, so 23 ids give updates for 10,
                // 10 and 3, and the list passed in is empty afterwards. The location is written in
                // its string form.
                while (_caseListIds.Count != 0)
                {
                    string strCaseIds = ExtractIdsToCSV(_caseListIds, 10);
                    string query = @" UPDATE [Respondent] "
                                  + @" SET [Location] = '" + _caseLocation + @"' "
                                  + @" WHERE  [ResRespondent] IN (" + strCaseIds + ")";
                    SqlCommand cmd = new SqlCommand(query, conn) { CommandType = CommandType.Text };
                    cmd.ExecuteNonQuery();
                }
            }
            finally
            {
                DataManager.CloseConnection(conn);
            }
        }

        /// <summary>
        /// Removes the returned ids from _listIds as a side effect, and this is what ends the
        /// caller's loop. With a count at or below the limit it takes every id and leaves the list
        /// empty; an empty list returns an empty string.
        /// </summary>
        private static string ExtractIdsToCSV(List<string> _listIds, int _maxExtractCount)
        {
            string strExtracted = "";
            if (_listIds.Count > _maxExtractCount)
            {
                strExtracted = string.Join(",", _listIds.GetRange(0, _maxExtractCount).ToArray());
                _listIds.RemoveRange(0, _maxExtractCount);
            }
            else
            {
                strExtracted = string.Join(",", _listIds.ToArray());
                _listIds.RemoveRange(0, _listIds.Count);
            }

            return strExtracted;
        }

        /// <summary>
        /// Retrieve a datatable of all asigned cases to an interviewer for a project.
        /// </summary>
        /// <param name="_interviewerId">The interviewer ID</param>
        /// <param name="_projectId">ProjectContainer ID</param>
        /// <returns>A datatable containing all cases assigned to an interviewer/</returns>
        public virtual DataTable GetAssignedProjectCases(int _interviewerId, int _projectId)
        {
            SqlConnection conn = GetProjectDatabaseConnection(_projectId);
            try
            {
                conn.Open();
                // The project is chosen only through the connection; the procedure receives just
                // the interviewer id.
                SqlDataAdapter da = new SqlDataAdapter(new SqlCommand("VX_sp_GetAssignedProjectCases", conn)
                {
                    CommandType = CommandType.StoredProcedure
                    ,
                    Parameters = { new SqlParameter("@iInterviewerId", _interviewerId) }
                });
                DataTable dt = new DataTable();
                da.Fill(dt);
                return dt;
            }
            catch (Exception exc)
            {
                throw exc;
            }
            finally
            {
                DataManager.CloseConnection(conn);
            }
        }
        /// <summary>
        /// Get a list of projects and modules assigned to an agent
        /// </summary>
        /// <param name="_agentId">Agent id</param>
        /// <returns>Datatable with 2 fields TypeObjets and projectOrModuleId</returns>
        public virtual DataTable GetAssignedCAPIProjects(int _agentId)
        {
            SqlConnection conn = DataManager.CreateNewConnection();
            try
            {
                // Runs on the main database, not a project database, and returns the first result
                // set as is.
                SqlDataAdapter da = new SqlDataAdapter(new SqlCommand("VX_sp_GetAssignedCAPIProjects", conn)
                {
                    CommandType = CommandType.StoredProcedure
                    ,
                    Parameters = { new SqlParameter("@iAgentId", _agentId) }
                });
                DataTable dt = new DataTable();
                da.Fill(dt);
                return dt;
            }
            finally
            {
                DataManager.CloseConnection(conn);
            }
        }
        /// <summary>
        /// Get quotas for agent and project id argument
        /// </summary>
        /// <param name="_agentId">Agent id</param>
        /// <param name="_projectId">Project container id</param>
        /// <returns>Datatable with columns agentId QuotaId Stratums Quota and Frequency</returns>
        public virtual DataTable GetAgentQuotasWithTrackingInfo(int _agentId, int _projectId)
        {
            // Runs on the project database but still passes the project id, together with the
            // agent id, to the procedure.
            SqlConnection conn = GetProjectDatabaseConnection(_projectId);
            try
            {
                SqlDataAdapter da = new SqlDataAdapter(new SqlCommand("VX_sp_GetAgentQuotasWithTrackingInfo", conn)
                {
                    CommandType = CommandType.StoredProcedure
                    ,
                    Parameters = { new SqlParameter("@iAgentId", _agentId), new SqlParameter("@iProjectId", _projectId) }
                });
                DataTable dt = new DataTable();
                da.Fill(dt);
                return dt;
            }
            finally
            {
                DataManager.CloseConnection(conn);
            }
        }
        /// <summary>
        /// Get quotas of agent
        /// </summary>
        /// <param name="_agentId">Agent Id</param>
        /// <param name="_projectId">Project container Id</param>
        /// <returns>Dataset with table QuotasAgent </returns>
        public virtual DataSet GetAgentQuotasForProject(int _agentId, int _projectId)
        {
            SqlConnection conn = DataManager.CreateNewConnection();
            try
            {
                // Runs on the main database. The single expected table is renamed QuotasAgent, the
                // name WriteProjectClientData looks up when applying client quota counts.
                SqlDataAdapter da = new SqlDataAdapter(new SqlCommand("VX_sp_GetProjectQuotasPerAgent", conn)
                {
                    CommandType = CommandType.StoredProcedure
                    ,
                    Parameters =
					{
						new SqlParameter("@projectId", _projectId),
						new SqlParameter("@agentId", _agentId)
					}
                });
                DataSet ds = new DataSet();
                da.Fill(ds);
                ds.Tables[0].TableName = "QuotasAgent";
                return ds;
            }
            finally
            {
                DataManager.CloseConnection(conn);
            }
        }
        /// <summary>
        /// Retrieve all project attributes for all projects in the given projectIds. The parameters already contains the ProjectOrModuleIds from a VX_sp_GetAgentProjectTreeSync call.
        /// </summary>
        /// <param name="_projectIds">list of project ids</param>
        /// <returns>A datatable containing all project attribtues</returns>
        public virtual DataTable GetProjectAttributes(List<int> _projectIds)
        {

            // Same list building as GetQuestionnaires: [8, 11] gives "8,11", and an empty list is
            // sent as "0".
            string projectIds =
                string.Join(",", _projectIds.ConvertAll(delegate
                (int _val) { return _val.ToString(); }).ToArray());

            if (string.IsNullOrEmpty(projectIds))
            {
                projectIds = "0";
            }

            SqlConnection conn = DataManager.CreateNewConnection();
            try
            {

                SqlDataAdapter da = new SqlDataAdapter(new SqlCommand("VX_sp_GetProjectAttributes", conn)
                {
                    CommandType = CommandType.StoredProcedure,
                    Parameters =
					{
						new SqlParameter("@nvcProjectIds", projectIds)
					}
                });
                DataTable dt = new DataTable();
                da.Fill(dt);

                return dt;
            }
            finally
            {
                DataManager.CloseConnection(conn);
            }
        }
        /// <summary>
        /// Retrieve all module attributes for the given module. The parameters already contains the ModuleIds from a VX_sp_GetAgentProjectTreeSync call.
        /// </summary>
        /// <param name="_moduleId">List of module ids to get attributes for</param>
        /// <returns>A datatable containing all module attribtues</returns>
        public DataTable GetModuleAttributes(int _moduleId)
        {
            // Wraps the single id in a one-element list, so the result is the table the list
            // overload returns for [_moduleId]. Unlike that overload, this one is not virtual.
            return this.GetModuleAttributes(new List<int>(new int[] { _moduleId }));
        }
        /// <summary>
        /// Retrieve all module attributes for all modules in the given module list. The parameters already contains the ModuleIds from a VX_sp_GetAgentProjectTreeSync call.
        /// </summary>
        /// <param name="_moduleIds">List of module ids to get attributes for</param>
        /// <returns>A datatable containing all module attribtues</returns>
        public virtual DataTable GetModuleAttributes(List<int> _moduleIds)
        {
            // [2, 6] gives "2,6"; an empty list is sent as "0".
            string moduleIds = string.Join(",", _moduleIds.ConvertAll<string>((_val) => { return _val.ToString(); }).ToArray<string>());

            if (string.IsNullOrEmpty(moduleIds))
            {
                moduleIds = "0";
            }

            SqlConnection conn = DataManager.CreateNewConnection();
            try
            {

                SqlDataAdapter da = new SqlDataAdapter(new SqlCommand("VX_sp_GetModuleAttributes", conn) { CommandType = CommandType.StoredProcedure, Parameters = { new SqlParameter("@nvcModuleIds", moduleIds) } });
                DataTable dt = new DataTable();
                da.Fill(dt);

                return dt;
            }
            finally
            {
                DataManager.CloseConnection(conn);
            }
        }

        /// <summary>
        /// Gets Capi fields mapping with variables.
        /// </summary>
        /// <param name="_projectId">ProjectId container Id</param>
        /// <returns>Returns datatable containing Mapping columns | Namings convention - Column names concats with ":" and then ProjectID and columns that defeine a field i.e
        /// i) $Id Column names = Projectid:ColumnName:Custom:List i.e 134:Age:True:True
        /// ii) $Id Values = MappinId, ProjectId, ColumnName, VariableName, IsCustom, IsVisibleInList</returns>
        public virtual DataTable GetGUIFieldToVariableMapping(int _projectId)
        {
            // Only the ConnectionString of a new DataManager connection is used. VxDbClient runs
            // the query on its own connection, which the finally block closes.
            VxDbClient dbClient = new VxDbClient(VxDbType.Sql, DataManager.CreateNewConnection().ConnectionString);
            try
            {
                DataSet ds = null;

                // Project id 0 returns the mapping table's columns with no rows through TOP 0,
                // giving callers an empty table with the right schema. Any other id goes through
                // the procedure, and only the first result set is returned.
                if (_projectId == 0)
                {
                    ds = dbClient.ExecuteQuery("SELECT TOP 0 * FROM [GUIFieldToVariableMapping]");
                }
                else
                {
                    ds = dbClient.ExecuteStoredProc("VX_sp_GetGUIFieldToVariableMapping", new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@iProjectId", _projectId)});
                }

                return ds.Tables[0];
            }
            finally
            {
                dbClient.CloseConnection();
            }
        }

        /// <summary>
        /// Saves Capi fields mapping with variables.
        /// </summary>
        /// <param name="_projectId">ProjectId container Id</param>
        /// <param name="_mappingId">MappingId for which to save values, if 0 it will first save new mapping and then save other values</param>
        /// <param name="_userId">Modified By</param>
        /// <param name="_columnName">Name of the Column</param>
        /// <param name="_variableName">Variable Name</param>
        /// <param name="_isVisibleInList">IsVisibleInList</param>
        /// <param name="_isCustom">IsCustom</param>
        public virtual void SaveGUIFieldToVariableMapping(int _projectId, int _mappingId, int _userId, string _columnName, string _variableName, bool _isVisibleInList, bool _isCustom)
        {
            VxDbClient dbClient = new VxDbClient(VxDbType.Sql, DataManager.CreateNewConnection().ConnectionString);
            try
            {
                VxDbParameter[] parArray =
                    new VxDbParameter[] {
						new VxDbParameter(VxDbType.Sql, "@iMappingId", _mappingId),
						new VxDbParameter(VxDbType.Sql, "@iProjectId", _projectId) ,
                        new VxDbParameter(VxDbType.Sql, "@nvcColumnName", _columnName),
                        new VxDbParameter(VxDbType.Sql, "@nvcVariableName", _variableName),
						new VxDbParameter(VxDbType.Sql, "@bIsVisibleInList", _isVisibleInList),
                        new VxDbParameter(VxDbType.Sql, "@bIsCustom", _isCustom),
                        new VxDbParameter(VxDbType.Sql, "@iModifiedBy", _userId)
					};

                // The returned count is read as rows affected. Zero or a negative value raises an
                // exception carrying that count, for example "Updated 0 row(s)", and the finally
                // block still closes the client.
                int result = dbClient.ExecuteNonQueryStoredProc("VX_sp_SaveGUIFieldToVariableMapping", parArray);

                if (result <= 0)
                {
                    throw new Exception(string.Format("Failed to save Capi Variable Mapping. Updated {0} row(s)", result));
                }
            }
            finally
            {
                dbClient.CloseConnection();
            }
        }

        /// <summary>
        /// Removes Mapping for sepcified Project Ids
        /// </summary>
        /// <param name="_projectIds">ProjectId container Ids to delete for</param>
        public virtual void RemoveGUIFieldToVariableMapping(List<int> _projectIds)
        {
            VxDbClient dbClient = new VxDbClient(VxDbType.Sql, DataManager.CreateNewConnection().ConnectionString);
            string projectIds = null;
            try
            {
                if (_projectIds != null)
                {
                    // Builds the comma list by hand, for example [4, 9] gives "4,9". A null or
                    // empty list leaves projectIds null, so no DELETE runs and the call only opens
                    // and closes the client.
                    for (int t = 0; t < _projectIds.Count; t++)
                    {
                        if (projectIds == null)
                        {
                            projectIds = _projectIds[t].ToString();
                        }
                        else
                        {
                            projectIds = projectIds + "," + _projectIds[t].ToString();
                        }
                    }
                }
                if (!string.IsNullOrEmpty(projectIds))
                {
                    dbClient.ExecuteNonQuery("DELETE FROM [GUIFieldToVariableMapping] WHERE [ProjectId] IN (" + projectIds + ")");
                }
            }
            finally
            {
                dbClient.CloseConnection();
            }
        }
        /// <summary>
        /// Each call is traced with the module id before the lookup on the main database.
        /// </summary>
        public virtual int GetProjectIdByModuleId(int _moduleId)
        {
            Logger logger = LogManager.GetLogger("Torrira.Framework");
            logger.Trace("GetProjectIdByModuleId _moduleId={0}", _moduleId);
            SqlConnection conn = DataManager.CreateNewConnection();
            try
            {
                SqlCommand cmd = new SqlCommand("VX_sp_GetProjectIdByModuleId", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@iModuleId", _moduleId));
                conn.Open();
                object val = cmd.ExecuteScalar();
                if ((val != null) && (val != DBNull.Value))
                {
                    // The direct cast requires the scalar to be a boxed Int32. A null or DBNull
                    // result throws with the module id in the message.
                    return (int)val;
                }
                throw new Exception(string.Format("Could not retrive the project id of the module id {0}", _moduleId));
            }
            finally
            {
                DataManager.CloseConnection(conn);
            }
        }
        /// <summary>
        /// Cleans VariabelToGUIFieldMapping
        /// </summary>
        /// <param name="_where"></param>
        public virtual void CleanGUIFieldToVariableMapping(string _where)
        {
            // A null or empty condition returns before any client is created, so this method never
            // runs an unconditional DELETE. Any other text is appended after WHERE exactly as
            // given.
            if (string.IsNullOrEmpty(_where))
                return;

            VxDbClient dbClient = new VxDbClient(VxDbType.Sql, DataManager.CreateNewConnection().ConnectionString);
            try
            {
                dbClient.ExecuteNonQuery("DELETE FROM [GUIFieldToVariableMapping] WHERE " + _where);
            }
            finally
            {
                dbClient.CloseConnection();
            }
        }
        /// <summary>
        /// Get Call back Rules for a project
        /// </summary>
        /// <param name="_projectContainerId">project container Id</param>
        /// <returns>Returns datatable containing rule columns | Namings convention - Column names concats with ":" and then ProjectID and columns that defeine a field i.e
        /// i) $Rule 1 Column names = Projectid:(dayslot1..dayslot31:hourslot1..hourslot24):name:CallsperHour i.e 134:[dayslot1..dayslot31,hourslot1..hourslot24]:A Call Back:4
        /// ii) $Rule 1 Values = RuleId, ProjectContainerId, [true/false statements for delay 1..delay31 and 1..24, name, callsperhour</returns>
        public virtual DataTable GetCallbackRules(int _projectContainerId)
        {
            VxDbClient dbClient = new VxDbClient(VxDbType.Sql, DataManager.CreateNewConnection().ConnectionString);
            try
            {
                DataSet ds = null;
                // Returns the first result set, or null when the procedure gives no result set.
                // Callers must handle null as well as an empty table.
                ds = dbClient.ExecuteStoredProc("VX_sp_GetCallBackRules", new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@iProjectContainerId", _projectContainerId)});
                if (ds != null && ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
                return null;
            }
            finally
            {
                dbClient.CloseConnection();
            }
        }
        /// <summary>
        /// Get Project Installation
        /// </summary>
        /// <param name="_projectContainerId">project container Id</param>
        /// <returns>Project Installation count</returns>
        public virtual DataTable GetProjectInstallation(int _projectContainerId)
        {
            VxDbClient dbClient = new VxDbClient(VxDbType.Sql, DataManager.CreateNewConnection().ConnectionString);
            try
            {
                DataSet ds = null;
                // Same pattern as GetCallbackRules: the first table, or null when none comes back.
                ds = dbClient.ExecuteStoredProc("VX_sp_GetProjInstallation", new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@iProjectContainerId", _projectContainerId)});
                if (ds != null && ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
                return null;
            }
            finally
            {
                dbClient.CloseConnection();
            }
        }
        /// <summary>
        /// Get Project Quota related settings
        /// </summary>
        /// <param name="_projectContainerId">project container Id</param>
        /// <returns>returns project quotas</returns>
        public virtual DataTable GetProjectQuotas(int _projectContainerId)
        {
            VxDbClient dbClient = new VxDbClient(VxDbType.Sql, DataManager.CreateNewConnection().ConnectionString);
            try
            {
                DataSet ds = null;
                // This procedure takes the container id under the name @projectId. A DataSet
                // without tables gives null.
                ds = dbClient.ExecuteStoredProc("VX_sp_GetProjectQuotas", new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@projectId", _projectContainerId)});
                if (ds != null && ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
                return null;
            }
            finally
            {
                dbClient.CloseConnection();
            }
        }
        /// <summary>
        /// Get project confiquration section values based on the project id
        /// </summary>
        /// <param name="_projectId">project container Id</param>
        /// <param name="_insSection">Configuration section</param>
        /// <returns>Datatable contating configuration section</returns>
        public virtual DataTable GetProjectConfiguration(int _projectId, string _insSection, string _insIdent)
        {
            SqlConnection conn = GetProjectDatabaseConnection(_projectId);
            try
            {
                // Runs on the project database and passes the project id, section and ident; the
                // adapter opens the connection for Fill.
                SqlDataAdapter da = new SqlDataAdapter(new SqlCommand("VX_sp_GetProjectConfiguration", conn)
                {
                    CommandType = CommandType.StoredProcedure
                    ,
                    Parameters = {
                    new SqlParameter("@iProjectId", _projectId),
                    new SqlParameter("@nvcInsSection", _insSection),
                    new SqlParameter("@nvcInsIdent", _insIdent) }
                });
                DataTable dt = new DataTable();
                da.Fill(dt);
                return dt;
            }
            finally
            {
                DataManager.CloseConnection(conn);
            }
        }
        /// <summary>
        /// Get extended rules for a project
        /// </summary>
        /// <param name="_projectContainerId">project container Id</param>
        /// <returns>Returns datatable containing rule columns | Namings convention - Column names concats with ":" and then ProjectID and columns that defeine a field i.e
        /// i) $Rule 1 Column names = Projectid:(id), i.e 134:1
        /// ii) $Rule 1 Values = RuleId, ProjectContainerId</returns>
        public virtual DataTable GetExtendedRules(int _projectContainerId)
        {
            VxDbClient dbClient = new VxDbClient(VxDbType.Sql, DataManager.CreateNewConnection().ConnectionString);
            try
            {
                DataSet ds = null;
                // The first table of VX_sp_GetExtendedRules is returned, or null when the
                // procedure produces none.
                ds = dbClient.ExecuteStoredProc("VX_sp_GetExtendedRules", new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@iProjectContainerId", _projectContainerId)});
                if (ds != null && ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
                return null;
            }
            finally
            {
                dbClient.CloseConnection();
            }
        }
        /// <summary>
        /// Retrieve Reset Data History
        /// </summary>
        /// <param name="_projectId">project container Id</param>
        /// <param name="_resetIds">Reset Ids</param>
        /// <returns>returns table containing reset data history</returns>
        public virtual DataTable GetResetDataHistory(int _projectId, string _resetIds)
        {
            try
            {
                // The using block disposes the project connection on every path. The read runs
                // inside a transaction started on this connection, so the adapter's command is
                // bound to it below, because SqlCommand requires that on a connection with a
                // pending local transaction.
                using (SqlConnection conn = GetProjectDatabaseConnection(_projectId))
                {
                    conn.Open();
                    SqlTransaction transaction = conn.BeginTransaction();
                    // When _resetIds is given, it is placed verbatim into NOT IN, so "1,4"
                    // excludes ids 1 and 4. ResetDate is returned as text through CONVERT style
                    // 100.
                    SqlDataAdapter da = new SqlDataAdapter("SELECT [Id],[Description],CONVERT(CHAR(20),[ResetDate],100) as [ResetDate] FROM [ResetDataHistory]" + (!String.IsNullOrEmpty(_resetIds) ? String.Format(" WHERE [Id] NOT IN ({0})", _resetIds) : ""), conn);
                    da.SelectCommand.Transaction = transaction;
                    DataSet ds = new DataSet();
                    da.Fill(ds);
                    return ds.Tables[0];
                }
            }
            catch (Exception exc)
            {
                // Failures are logged at Trace level with the project id and the full exception
                // text, then rethrown with throw, which keeps the original stack.
                Logger logger = LogManager.GetLogger("Torrira.Framework");
                logger.Trace("Web Service GetResetDataHistory projectId = {0} Exception: {1}", _projectId, exc.ToString());
                throw;
            }
        }

        /// <summary>
        /// Merges one client DataSet into a project database, using the caller's open connection
        /// and transaction. With _backupFromClient false, it first applies agent quota counts and
        /// excludes cases the server has reset or deleted. In both modes it then updates Respondent
        /// rows and turns client-created case ids into server ids. It also writes Response,
        /// Stratum, Historic, Note and TimeSlotHit rows for the kept cases. Reasons and the
        /// new-to-old id map go into the ref collections the caller owns.
        /// </summary>
        [Obsolete("This function has been moved to the WebService, since this was the only usage")]
        private bool WriteProjectClientData(int _projectId, SqlConnection _conn, SqlTransaction _transaction, int _agentId, DataSet _ds, bool _backupFromClient, DateTime _lastSync, out string _errMsg, ref System.Collections.Specialized.NameValueCollection _newToOldRespId, out DataTable _dtUnassigned, ref Dictionary<string, string> _reasonDiscarded, ref Dictionary<string, string> _reasonReassign)
        {
            bool success = false;
            DataTable dt = null;
            SqlCommand cmd = null;
            string query = null;
            string respIds = null;
            // respondentsIdsFiltered holds the case ids excluded from this merge, as keys with
            // null values. Every later section checks it before writing a row.
            Hashtable respondentsIdsFiltered = null;
            // respondentsInsertedIds holds server ids created during this call. They are used to
            // avoid mapping the same new id twice and to delete those cases if the merge fails.
            Hashtable respondentsInsertedIds = null;
            // caseIdsConverted maps a client id starting with '-' to its new server id, so the
            // case's Response, Stratum, Historic, Note and TimeSlotHit rows follow it.
            Hashtable caseIdsConverted = null;
            string respId = null;
            Hashtable quotasAgentAssoc = null;
            Hashtable stratumStored = null;
            // reasonCaseReassigned maps a case id to a "Re-assign to <name>" text for cases with a
            // pending next interviewer. It is consulted when deciding whether to hand a case over.
            Hashtable reasonCaseReassigned = null;
            // Holds the cases found with an empty ResIntervCall and a location other than Server.
            // These are kept out of the reset-to-server discard and out of the interviewer
            // rewrite.
            List<string> respWithNextIntervCall = new List<string>();
            _errMsg = string.Empty;
            _dtUnassigned = null;
            try
            {
                quotasAgentAssoc = new Hashtable();
                respondentsIdsFiltered = new Hashtable();
                respondentsInsertedIds = new Hashtable();
                caseIdsConverted = new Hashtable();
                reasonCaseReassigned = new Hashtable();
                // One command object is reused for every batch and procedure call below. Each use
                // resets CommandText, CommandType and Transaction, and for procedures also
                // Parameters, before executing.
                cmd = new SqlCommand("", _conn);
                cmd.Transaction = _transaction;
                if (!_backupFromClient)
                {
                    DataTable dtQuotasAgent = _ds.Tables["QuotasAgent"];
                    if (dtQuotasAgent != null)
                    {
                        query = string.Empty;
                        foreach (DataRow dr in dtQuotasAgent.Rows)
                        {
                            int unusedQuotaAmount = 0;
                            int frequency = 0;
                            // Unused defaults to 0 when it is null or not an integer, for example
                            // "abc" gives 0.
                            if (dr["Unused"] != DBNull.Value && !int.TryParse(dr["Unused"].ToString(), out unusedQuotaAmount))
                            {
                                unusedQuotaAmount = 0;
                            }
                            if (dr["Frequency"] != DBNull.Value)
                            {
                                // The cast requires Frequency to be a boxed int, and negative
                                // values are clamped to 0, so -2 adds nothing. The Quota row is
                                // updated only when Frequency is present. The QuotasAgent update
                                // below runs for every row, with frequency 0 when it is absent.
                                frequency = (int)dr["Frequency"];
                                //In some case, the value might be null, in this case, this should be 0.
                                if (frequency < 0)
                                {
                                    frequency = 0;
                                }
                                // Remove before Add keeps one entry per QuotaId, so a repeated
                                // QuotaId replaces the earlier frequency instead of throwing on a
                                // duplicate key.
                                if (quotasAgentAssoc.ContainsKey(dr["QuotaId"]))
                                {
                                    quotasAgentAssoc.Remove(dr["QuotaId"]);
                                }
                                quotasAgentAssoc.Add(dr["QuotaId"], frequency);
                                query += @" UPDATE [Quota] SET "
                                        + @" [QtFrequence]=[QtFrequence] + " + frequency
                                        + @" ,[QtUnused]=[QtUnused]-"
                                        + unusedQuotaAmount
                                        + @" WHERE [QtQuotaId]=" + dr["QuotaId"] + ";";
                            }
                            // Adds the client's frequency to the agent's stored count, copies
                            // QuotaStatus (0 when null) and resets Unused to 0 for that agent and
                            // quota.
                            query += @" UPDATE [QuotasAgent] SET [Frequency]=[Frequency]+"
                                + frequency.ToString()
                                + @",[QuotaStatus]=" + ((System.DBNull.Value == dr["QuotaStatus"]) ? "0" : dr["QuotaStatus"].ToString())
                                + @",[Unused]=0"
                                + @" WHERE [AgentId]=" + dr["AgentId"].ToString()
                                + @" AND [QuotaId]=" + dr["QuotaId"].ToString();
                            // If the UPDATE touched no row, the agent quota row is inserted with
                            // Sent 0, but only when the quota still exists in Quota. The row's
                            // values are formatted straight into the SQL text.
                            query += ";IF @@ROWCOUNT=0 BEGIN ";
                            query += @"IF EXISTS (SELECT [QtQuotaId] FROM [Quota] WHERE [QtQuotaId]=" + dr["QuotaId"] + ") ";
                            query += " INSERT INTO [QuotasAgent] ([Stratum],[AgentId],[Quota],[Sent],[Frequency],[QuotaId],[QuotaStatus],[Unused]) VALUES (";
                            query += String.Format("{0},{1},{2},0,{3},{4},{5},{6})",
                                        dr["Stratum"], dr["AgentId"], dr["Quota"], frequency,
                                        dr["QuotaId"], dr["QuotaStatus"], dr["Unused"]);
                            query += " END;";
                        }
                        // After all rows, any Quota whose unused count went below zero through the
                        // subtractions above is reset to 0. The whole batch goes to the server in
                        // one ExecuteNonQuery inside the transaction.
                        query += ";" + String.Format("UPDATE [Quota] SET [QtUnused]=0 WHERE [QtUnused] < 0;");

                        if (!string.IsNullOrEmpty(query))
                        {
                            cmd.Transaction = _transaction;
                            cmd.CommandText = query;
                            cmd.ExecuteNonQuery();
                            query = string.Empty;
                        }
                    }
                }
                query = string.Empty;
                dt = _ds.Tables["Respondent"];
                if (dt != null && dt.Rows.Count > 0)
                {
                    if (!_backupFromClient)
                    {
                        //Run the filtering process in the case that the server is not the backup destination.
                        //The purpose of this filter is to remove the cases, that have been unassigned from the agent, and refuse them from the synchronized data.
                        string caseIds = String.Empty;
                        query = string.Empty;
                        // Builds a quoted list of every incoming case id, for example 'R1','R2'.
                        // The four filter queries below reuse it.
                        foreach (DataRow dr in dt.Rows)
                        {
                            if (!string.IsNullOrEmpty(caseIds))
                            {
                                caseIds += ",";
                            }

                            caseIds += String.Format("'{0}'", dr["Respondent"]);
                        }

                        if (!string.IsNullOrEmpty(caseIds))
                        {
                            //SELECT RESPONDENT ALREADY AT SERVER BUT ASSIGNED TO INTERVIEWER
                            SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(String.Format(
                                 @" SELECT [ResRespondent]  FROM   [Respondent]   WHERE  [ResIntervCall]='' AND [Location]!='Server' AND [ResRespondent] IN ({0})",
                                 caseIds
                                 ), _conn);

                            // Each filter query here is bound to the caller's transaction, so it
                            // sees the quota changes already written in this transaction.
                            sqlDataAdapter.SelectCommand.Transaction = _transaction;

                            DataSet dsRowToFilter = new DataSet();
                            sqlDataAdapter.Fill(dsRowToFilter);

                            // These cases are on the server with no current interviewer but a
                            // location other than Server. Collecting them first keeps the reset
                            // check below from discarding their client data.
                            foreach (DataRow drow in dsRowToFilter.Tables[0].Rows)
                            {
                                respWithNextIntervCall.Add(drow["ResRespondent"].ToString());
                            }//Don't want make sync of above rows

                            dsRowToFilter = null;
                            //SELECT RESPONDENT IS ALREADY AT SERVER AND ASSIGNED TO DIFFERENT INTERVIEWER
                            SqlDataAdapter sqlDataAdapter2 = new SqlDataAdapter(
                                String.Format(
                                    @"SELECT [ResRespondent],

                                         CASE WHEN (ISNUMERIC(ResIntervCall) = 1)
                                            THEN (SELECT [Name] FROM tblObjects_View tblobj WHERE k_id = ResIntervCall)
                                            ELSE ''
                                         END as ResIntervCall,

                                         CASE WHEN (ISNUMERIC(ResNextIntervCall) = 1)
                                            THEN (SELECT [Name] FROM tblObjects_View tblobj WHERE k_id = ResNextIntervCall)
                                            ELSE ''
                                         END as ResNextIntervCall
                             
                            FROM [Respondent] 
                            
                            WHERE [ResNextIntervCall] IS NOT NULL 
                            AND [ResNextIntervCall] !=''     
                            AND [ResIntervCall] IS NOT NULL    
                            AND [ResRespondent] IN ({0})", caseIds 	                     
                                    ), _conn);
                            sqlDataAdapter2.SelectCommand.Transaction = _transaction;

                            {
                                DataSet dsRowToFilter2 = new DataSet();
                                sqlDataAdapter2.Fill(dsRowToFilter2);
                                // Covers cases with a pending next interviewer. Numeric
                                // interviewer ids are turned into names through tblObjects_View,
                                // and non-numeric values become empty names. The next
                                // interviewer's name is stored as the reassignment reason for the
                                // case.
                                foreach (DataRow drow2 in dsRowToFilter2.Tables[0].Rows)
                                {
                                    string resId = drow2["ResRespondent"].ToString();
                                    string resIntervCall = drow2["ResIntervCall"].ToString();
                                    string resNextIntervCall = drow2["ResNextIntervCall"].ToString();
                                    if (!respondentsIdsFiltered.ContainsKey(resId))
                                    {
                                        reasonCaseReassigned.Add(resId, "Re-assign to " + resNextIntervCall + " ");
                                    }
                                }

                                dsRowToFilter2 = null;

                                // Cases modified on the server after the client's last sync and
                                // now located at the server are excluded and given a discard
                                // reason, unless respWithNextIntervCall holds them. _lastSync is
                                // written in the sortable "s" format.
                                query = @" SELECT [ResRespondent] "
                                            + @" FROM [Respondent] "
                                            + @" WHERE [modified] > '" + _lastSync.ToString("s") + "' "
                                            + @" AND [Location] = 'Server' "
                                            + @" AND [ResRespondent] IN (" + caseIds + ")";
                                {
                                    SqlDataAdapter sda = new SqlDataAdapter(query, _conn);
                                    sda.SelectCommand.Transaction = _transaction;
                                    {
                                        DataSet ds = new DataSet();
                                        sda.Fill(ds);
                                        query = string.Empty;
                                        foreach (DataRow drServerRespondent in ds.Tables[0].Rows)
                                        {
                                            string respondentId = drServerRespondent["ResRespondent"].ToString();
                                            if (!respondentsIdsFiltered.ContainsKey(respondentId) &&
                                                !respWithNextIntervCall.Contains(respondentId))
                                            {
                                                respondentsIdsFiltered.Add(respondentId, null);
                                                if (!_reasonDiscarded.ContainsKey(respondentId))
                                                {
                                                    _reasonDiscarded.Add(respondentId, String.Format("Case {0} has been reset to server: Laptop data discarded", respondentId));
                                                }
                                            }
                                        }

                                        // Finds cases whose most recent RespondentModifLog entry
                                        // by modified time is a Delete. These are excluded even if
                                        // already in the set, and they get a reason only if the
                                        // previous check recorded none.
                                        query = "SELECT DISTINCT delRes.[Respondent] "
                                            + @" FROM [RespondentModifLog] AS delRes "
                                            + @" INNER JOIN (SELECT [Respondent],MAX([modified]) AS Last FROM [RespondentModifLog] "
                                            + String.Format(@" WHERE [Respondent] IN ({0})", caseIds)
                                            + @" GROUP BY [Respondent]) AS lstAct "
                                            + @" ON lstAct.[Last]=delRes.[modified] AND lstAct.[Respondent]=delRes.[Respondent] "
                                            + @" WHERE delRes.[Action]='Delete'";
                                        // The same adapter is reused by swapping its command text,
                                        // so the transaction binding set above still applies.
                                        sda.SelectCommand.CommandText = query;
                                        ds = new DataSet();
                                        sda.Fill(ds);
                                        query = string.Empty;
                                        foreach (DataRow drServerRespondent in ds.Tables[0].Rows)
                                        {
                                            string respondentId = drServerRespondent["Respondent"].ToString();
                                            if (!respondentsIdsFiltered.ContainsKey(respondentId))
                                            {
                                                respondentsIdsFiltered.Add(respondentId, null);
                                            }

                                            if (!_reasonDiscarded.ContainsKey(respondentId))
                                            {
                                                _reasonDiscarded.Add(respondentId, "Does not exists on server anymore");
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        query = string.Empty;
                        //Filter the records that have been removed easely from the table Response.
                        //Do not remove it from all database since there might be objects with the same case number in the server database.
                        IDictionaryEnumerator ie = respondentsIdsFiltered.GetEnumerator(); // defines an enumerator for the hashtable
                        // Only the client's Response rows for excluded cases are removed here.
                        // Respondent, Stratum, Historic, Note and TimeSlotHit rows stay in the
                        // DataSet and are skipped later by the same set lookup. AcceptChanges
                        // drops the deleted rows so the Response loop never sees them.
                        while (ie.MoveNext())
                        {
                            foreach (DataRow drResp in _ds.Tables["Response"].Select("[Respondent]='" + ie.Key + "'"))
                            {
                                drResp.Delete();
                            }
                        }

                        _ds.Tables["Response"].AcceptChanges();
                    }

                    dt = _ds.Tables["Respondent"];
                    if (dt != null)
                    {
                        query = string.Empty;
                        respIds = string.Empty;
                        foreach (DataRow dr in dt.Rows)
                        {
                            bool createdNewCase = false;
                            respId = dr["Respondent"].ToString();
                            if (!respondentsIdsFiltered.ContainsKey(respId))
                            {
                                if (!string.IsNullOrEmpty(respIds))
                                {
                                    respIds += ",";
                                }
                                // respIds gathers the quoted ids of every case kept in this pass
                                // and feeds the unassignment check after the batch. For a
                                // client-created case it holds the original '-' id, because
                                // conversion happens just below.
                                respIds += "'" + respId + "'";
                                if (!string.IsNullOrEmpty(query))
                                {
                                    query += ";";
                                }
                                // An id whose first character is '-' marks a case created on the
                                // client. VX_sp_ConvertInterviewerNewCase is called without
                                // parameters, and its scalar becomes the server id. The command is
                                // switched back to text right after, so the batch built below is
                                // not affected.
                                if (respId.IndexOf('-') == 0)
                                {
                                    //We need to insert a new case
                                    string newCaseId = null;
                                    cmd.CommandText = "VX_sp_ConvertInterviewerNewCase";
                                    cmd.CommandType = CommandType.StoredProcedure;
                                    cmd.Transaction = _transaction;

                                    object ret = cmd.ExecuteScalar();
                                    cmd.CommandType = CommandType.Text;
                                    cmd.CommandText = "";
                                    if (ret != null && ret != DBNull.Value)
                                    {
                                        newCaseId = ret.ToString();
                                        // Mappings are recorded only once per new server id, and
                                        // the DataRow is rewritten to that id so the UPDATE below
                                        // targets it. If the procedure returned nothing, the
                                        // exception below aborts the whole merge.
                                        if (!respondentsInsertedIds.ContainsKey(newCaseId))
                                        {
                                            caseIdsConverted.Add(respId, newCaseId);
                                            if (_newToOldRespId != null)
                                            {
                                                _newToOldRespId.Add(newCaseId, respId);
                                            }

                                            respondentsInsertedIds.Add(newCaseId, null);
                                            //Update old Respondent#
                                            respId = newCaseId;
                                            dr["Respondent"] = respId;
                                        }

                                        createdNewCase = true;
                                    }
                                    if (string.IsNullOrEmpty(newCaseId))
                                    {
                                        throw new Exception("Could not create new case from interviewer");
                                    }
                                }
                                // A newly created case also gets interviewer, language, version,
                                // priority, phone and monitoring fields. An existing case keeps
                                // those server values and receives only the scheduling and result
                                // columns. Null dates are written as '1899-12-30T00:00:00', other
                                // nulls as NULL, and bools as 1 or 0.
                                if (createdNewCase)
                                {
                                    query += String.Format(@"UPDATE [Respondent] SET [ResTimeZone] = {0},"
                                            + @"[ResCallbackDate] = {1},"
                                            + @"[ResIntervCall] = {2},"
                                            + @"[ResTimeSlot] = {3},"
                                            + @"[ResCallCount] = {4},"
                                            + @"[ResLastCallDate] = {5},"
                                            + @"[ResCompleted] = {6},"
                                            + @"[ResCodeResult] = {7},"
                                            + @"[ResWaveNo] = {8},"
                                            + @"[ResBlocked] = {9},"
                                            + @"[ResCompPredictive] = {10},"
                                            + @"[ResCall] = {11},"
                                            + @"[ResLastCompQuest] = {12},"
                                            + @"[ResPreviousCallDate] = {13},"
                                            + @"[ResWaveImportNo] = {14},"
                                            + @"[projectId]={15},"
                                            + @"[modifiedBy] = {16},"
                                            + @"[modified] = {17},"
                                            + @"[collectMode] = {18},"
                                            + @"[ResLanguage] = {19},"
                                            + @"[ResVersion] = {20},"
                                            + @"[ResPriority] = {21},"
                                            + @"[ResConfidPhone] = {22},"
                                            + @"[ResPhone] = {23},"
                                            + @"[ResMonitored] = {24}",
                                            (System.DBNull.Value == dr["TimeZone"]) ? "NULL" : String.Format("{0}", dr["TimeZone"]),
                                            (System.DBNull.Value == dr["CallbackDate"]) ? "'1899-12-30T00:00:00'" : String.Format("'{0:s}'", ((DateTime)dr["CallbackDate"])),
                                            (System.DBNull.Value == dr["IntervCall"]) ? "''" : String.Format("N'{0}'", dr["IntervCall"]),
                                            (System.DBNull.Value == dr["TimeSlot"]) ? "NULL" : ((bool)dr["TimeSlot"]) ? "1" : "0",
                                            (System.DBNull.Value == dr["CallCount"]) ? "NULL" : String.Format("{0}", dr["CallCount"]),
                                            (System.DBNull.Value == dr["LastCallDate"]) ? "'1899-12-30T00:00:00'" : String.Format("'{0:s}'", ((DateTime)dr["LastCallDate"])),
                                            (System.DBNull.Value == dr["Completed"]) ? "NULL" : ((bool)dr["Completed"]) ? "1" : "0",
                                            (System.DBNull.Value == dr["CodeResult"]) ? "NULL" : String.Format("'{0}'", dr["CodeResult"]),
                                            (System.DBNull.Value == dr["WaveNo"]) ? "NULL" : String.Format("{0}", dr["WaveNo"]),
                                            (System.DBNull.Value == dr["Blocked"]) ? "NULL" : ((bool)dr["Blocked"]) ? "1" : "0",
                                            (System.DBNull.Value == dr["CompPredictive"]) ? "NULL" : ((bool)dr["CompPredictive"]) ? "1" : "0",
                                            (System.DBNull.Value == dr["Call"]) ? "NULL" : ((bool)dr["Call"]) ? "1" : "0",
                                            (System.DBNull.Value == dr["LastCompQuest"]) ? "NULL" : String.Format("{0}", dr["LastCompQuest"]),
                                            (System.DBNull.Value == dr["PreviousCallDate"]) ? "'1899-12-30T00:00:00'" : String.Format("'{0:s}'", ((DateTime)dr["PreviousCallDate"])),
                                            (System.DBNull.Value == dr["WaveImportNo"]) ? "NULL" : String.Format("{0}", dr["WaveImportNo"]),
                                            (System.DBNull.Value == dr["ProjectId"]) ? "NULL" : String.Format("{0}", dr["ProjectId"]),
                                            (System.DBNull.Value == dr["ModifiedBy"]) ? "NULL" : String.Format("{0}", dr["ModifiedBy"]),
                                            (System.DBNull.Value == dr["Modified"]) ? "NULL" : String.Format("'{0:s}'", ((DateTime)dr["Modified"])),
                                            (System.DBNull.Value == dr["CollectMode"]) ? "NULL" : String.Format("{0}", dr["CollectMode"]),
                                            (System.DBNull.Value == dr["Language"]) ? "NULL" : String.Format("{0}", dr["Language"]),
                                            (System.DBNull.Value == dr["Version"]) ? "NULL" : String.Format("'{0}'", dr["Version"]),
                                            (System.DBNull.Value == dr["Priority"]) ? "NULL" : String.Format("{0}", dr["Priority"]),
                                            (System.DBNull.Value == dr["ConfidPhone"]) ? "NULL" : ((bool)dr["ConfidPhone"]) ? "1" : "0",
                                            (System.DBNull.Value == dr["Phone"]) ? "NULL" : String.Format("'{0}'", dr["Phone"]),
                                            (System.DBNull.Value == dr["Monitored"]) ? "NULL" : ((bool)dr["Monitored"]) ? "1" : "0");
                                }
                                else
                                {
                                    query += String.Format(@"UPDATE [Respondent] SET [ResTimeZone] = {0},"
                                            + @"[ResCallbackDate] = {1},"
                                            + @"[ResTimeSlot] = {2},"
                                            + @"[ResCallCount] = {3},"
                                            + @"[ResLastCallDate] = {4},"
                                            + @"[ResCompleted] = {5},"
                                            + @"[ResCodeResult] = {6},"
                                            + @"[ResWaveNo] = {7},"
                                            + @"[ResBlocked] = {8},"
                                            + @"[ResCompPredictive] = {9},"
                                            + @"[ResCall] = {10},"
                                            + @"[ResLastCompQuest] = {11},"
                                            + @"[ResPreviousCallDate] = {12},"
                                            + @"[ResWaveImportNo] = {13},"
                                            + @"[projectId]={14},"
                                            + @"[modifiedBy] = {15},"
                                            + @"[modified] = {16},"
                                            + @"[collectMode] = {17}",
                                            (System.DBNull.Value == dr["TimeZone"]) ? "NULL" : String.Format("{0}", dr["TimeZone"]),
                                            (System.DBNull.Value == dr["CallbackDate"]) ? "'1899-12-30T00:00:00'" : String.Format("'{0:s}'", ((DateTime)dr["CallbackDate"])),
                                            (System.DBNull.Value == dr["TimeSlot"]) ? "NULL" : ((bool)dr["TimeSlot"]) ? "1" : "0",
                                            (System.DBNull.Value == dr["CallCount"]) ? "NULL" : String.Format("{0}", dr["CallCount"]),
                                            (System.DBNull.Value == dr["LastCallDate"]) ? "'1899-12-30T00:00:00'" : String.Format("'{0:s}'", ((DateTime)dr["LastCallDate"])),
                                            (System.DBNull.Value == dr["Completed"]) ? "NULL" : ((bool)dr["Completed"]) ? "1" : "0",
                                            (System.DBNull.Value == dr["CodeResult"]) ? "NULL" : String.Format("'{0}'", dr["CodeResult"]),
                                            (System.DBNull.Value == dr["WaveNo"]) ? "NULL" : String.Format("{0}", dr["WaveNo"]),
                                            (System.DBNull.Value == dr["Blocked"]) ? "NULL" : ((bool)dr["Blocked"]) ? "1" : "0",
                                            (System.DBNull.Value == dr["CompPredictive"]) ? "NULL" : ((bool)dr["CompPredictive"]) ? "1" : "0",
                                            (System.DBNull.Value == dr["Call"]) ? "NULL" : ((bool)dr["Call"]) ? "1" : "0",
                                            (System.DBNull.Value == dr["LastCompQuest"]) ? "NULL" : String.Format("{0}", dr["LastCompQuest"]),
                                            (System.DBNull.Value == dr["PreviousCallDate"]) ? "'1899-12-30T00:00:00'" : String.Format("'{0:s}'", ((DateTime)dr["PreviousCallDate"])),
                                            (System.DBNull.Value == dr["WaveImportNo"]) ? "NULL" : String.Format("{0}", dr["WaveImportNo"]),
                                            (System.DBNull.Value == dr["ProjectId"]) ? "NULL" : String.Format("{0}", dr["ProjectId"]),
                                            (System.DBNull.Value == dr["ModifiedBy"]) ? "NULL" : String.Format("{0}", dr["ModifiedBy"]),
                                            (System.DBNull.Value == dr["Modified"]) ? "NULL" : String.Format("'{0:s}'", ((DateTime)dr["Modified"])),
                                            (System.DBNull.Value == dr["CollectMode"]) ? "NULL" : String.Format("{0}", dr["CollectMode"]));
                                }

                                // In the normal pass the row is also moved to Location 'Server',
                                // and the WHERE clause skips rows already at the server, so
                                // server-side resets are not overwritten. In the backup pass the
                                // row is updated wherever it is located.
                                if (!_backupFromClient)
                                {
                                    query += String.Format(@",[Location] = N'Server' "
                                                         + @" WHERE [ResRespondent]='{0}' AND [Location]<>N'Server'",
                                                         respId);
                                }
                                else
                                {
                                    query += String.Format(@" WHERE [ResRespondent]='{0}'",
                                                         respId);
                                }
                                query += ";";

                                // respWithNextIntervCall and reasonCaseReassigned are filled only
                                // in the normal pass. In the backup pass the skip below never
                                // applies and no handover takes place.
                                bool respWithNextIntervCallContain = respWithNextIntervCall.Contains(respId);
                                bool reasonCaseReassignedContain = reasonCaseReassigned.ContainsKey(respId);
                                DateTime CallBackate = DateTime.MinValue;
                                // A null callback date stays DateTime.MinValue, year 1, and a null
                                // call count stays 0. Both feed only the reassignment decision
                                // below.
                                if (System.DBNull.Value != dr["CallbackDate"])
                                {
                                    CallBackate = ((DateTime)dr["CallbackDate"]);
                                }
                                int callCount = 0;
                                if (System.DBNull.Value != dr["CallCount"])
                                {
                                    callCount = (int)dr["CallCount"];
                                }


                                // Comparison is by text and case-insensitive; a DBNull IntervCall
                                // prints as empty, so it differs from any agent id. When the row
                                // names another interviewer, the server's ResIntervCall is set to
                                // it and the pending next interviewer cleared, except for cases in
                                // respWithNextIntervCall.
                                if (string.Compare(dr["IntervCall"].ToString(), _agentId.ToString(), true) != 0)
                                {
                                    if (!respWithNextIntervCallContain)//if it does not contain this condition
                                    {
                                        query += String.Format("UPDATE [Respondent] SET "
                                            + @"[ResIntervCall] = {0},[ResNextIntervCall]=NULL "
                                            + @" WHERE [ResRespondent]='{1}';",
                                            (System.DBNull.Value == dr["IntervCall"]) ? "''" : String.Format("'{0}'", dr["IntervCall"]),
                                            respId);
                                    }
                                }
                                else if (reasonCaseReassignedContain)// if true it means ResNextIntervCall is not null and work done on case
                                {
                                    //Condition to check the partial calback and reschedule on next assigned interviwer
                                    if ((callCount > 0) && CallBackate.Year <= 1950)
                                    {
                                        //remove resNext
                                        query += String.Format(" UPDATE [Respondent] SET "
                                                                + @"  [ResNextIntervCall]=NULL "
                                                                + @" WHERE [ResRespondent]='{0}' AND [ResNextIntervCall] IS NOT NULL;", respId);
                                    }
                                    else
                                    {
                                        //Assign new Inter and remove resNextInter call on case
                                        query += String.Format(" UPDATE [Respondent] SET "
                                                            + @"[ResIntervCall] = [ResNextIntervCall] , [ResNextIntervCall]=NULL "
                                                            + @" WHERE [ResRespondent]='{0}' AND [ResNextIntervCall] IS NOT NULL;", respId);
                                        // This handover branch runs when the row names this agent
                                        // and the case had a pending next interviewer. A case
                                        // already called with no real callback date, for example 2
                                        // calls and a null or 1899 callback, only loses its
                                        // pending next interviewer. With 0 calls, or a callback
                                        // after 1950, it is handed to the next interviewer and the
                                        // reason is copied.
                                        _reasonReassign.Add(respId, reasonCaseReassigned[respId].ToString());
                                    }
                                }
                            }
                        }
                        // All Respondent UPDATEs of this pass, joined by semicolons, run as one
                        // batch within the transaction.
                        if (!string.IsNullOrEmpty(query))
                        {
                            cmd.Transaction = _transaction;
                            cmd.CommandText = query;
                            cmd.ExecuteNonQuery();
                            query = string.Empty;
                        }
                        // Only in the backup pass: kept cases that the server holds away from the
                        // server under another interviewer or none are returned in _dtUnassigned
                        // and moved back to Location 'Server'.
                        if (_backupFromClient && !string.IsNullOrEmpty(respIds))
                        {
                            //Verify if some cases must be unassigned from this interviewer
                            respIds = String.Format(@"SELECT DISTINCT [ResRespondent] "
                                                  + @" FROM [Respondent] "
                                                  + @" WHERE [Location] <> 'Server' AND [ResRespondent] IN ({0}) AND ([ResIntervCall]<>'{1}' OR [ResIntervCall] IS NULL)",
                                                  respIds, _agentId);
                            cmd.Transaction = _transaction;
                            cmd.CommandText = respIds;
                            _dtUnassigned = new DataTable();
                            // respIds is reused to hold the query text. The shared command, still
                            // in text mode, is run through an adapter so the rows land in
                            // _dtUnassigned.
                            SqlDataAdapter sda = new SqlDataAdapter(cmd);
                            sda.Fill(_dtUnassigned);
                            respIds = string.Empty;
                            if (_dtUnassigned.Rows.Count > 0)
                            {
                                string list = string.Empty;
                                foreach (DataRow drUnAss in _dtUnassigned.Rows)
                                {
                                    if (list.Length > 0)
                                    {
                                        list += ",";
                                    }

                                    list += "'" + drUnAss["ResRespondent"].ToString() + "'";
                                }

                                if (!string.IsNullOrEmpty(list))
                                {
                                    query = String.Format(@"UPDATE [Respondent] SET [Location] = N'Server' WHERE [ResRespondent] IN ({0})",
                                                          list);
                                    cmd.Transaction = _transaction;
                                    cmd.CommandType = CommandType.Text;
                                    cmd.CommandText = query;
                                    cmd.ExecuteNonQuery();
                                }
                            }
                        }
                    }

                    dt = _ds.Tables["Response"];
                    if (dt != null)
                    {
                        query = string.Empty;
                        foreach (DataRow dr in dt.Rows)
                        {
                            respId = dr["Respondent"].ToString();
                            if (!respondentsIdsFiltered.ContainsKey(respId))
                            {
                                // Ids converted earlier are swapped for their server ids, so a
                                // response filed under "-3" is written to the new case.
                                if (caseIdsConverted.ContainsKey(respId))
                                {
                                    respId = caseIdsConverted[respId].ToString();
                                }

                                cmd.Transaction = _transaction;
                                // Parameters must be cleared before each call because the command
                                // object is shared. Each kept row becomes one
                                // Sp_updaterespondentresponse call whose parameters are read from
                                // the client's Response columns.
                                cmd.Parameters.Clear();
                                cmd.CommandType = CommandType.StoredProcedure;
                                cmd.CommandText = "Sp_updaterespondentresponse";
                                cmd.Parameters.Add(new SqlParameter("@ProjectId", dr["ProjectId"]));
                                cmd.Parameters.Add(new SqlParameter("@UserId", dr["ModifiedBy"]));
                                cmd.Parameters.Add(new SqlParameter("@CollectMode", dr["CollectMode"]));
                                cmd.Parameters.Add(new SqlParameter("@RpsRespondent", respId));
                                cmd.Parameters.Add(new SqlParameter("@RpsQuestion", dr["Question"]));
                                cmd.Parameters.Add(new SqlParameter("@RpsMatrix", dr["Matrix"]));
                                cmd.Parameters.Add(new SqlParameter("@RpsMention", dr["Mention"]));
                                cmd.Parameters.Add(new SqlParameter("@RpsContent", dr["Content"]));
                                cmd.Parameters.Add(new SqlParameter("@rpsOpened", dr["Opened"]));
                                cmd.Parameters.Add(new SqlParameter("@rpsType", dr["Type"]));
                                cmd.Parameters.Add(new SqlParameter("@CallId", dr["CallId"]));
                                cmd.Parameters.Add(new SqlParameter("@Source", dr["Source"]));

                                //If an error occurs at this point, please check again the SqlParameters, wich must correspond to the columns found in the Table "Response"
                                //If there is any changes made on this table, make sure to update this code.

                                cmd.ExecuteNonQuery();
                                query = string.Empty;
                            }
                        }

                        if (!string.IsNullOrEmpty(query))
                        {
                            cmd.Transaction = _transaction;
                            cmd.CommandType = CommandType.Text;
                            cmd.CommandText = query;
                            cmd.ExecuteNonQuery();
                            query = string.Empty;
                        }
                    }

                    dt = _ds.Tables["Stratum"];
                    if (dt != null)
                    {
                        // stratumStored makes sure each case's existing Stratum rows are deleted
                        // once, before its first insert. Two incoming rows for R1 therefore
                        // produce one DELETE and two guarded INSERTs. Inserts are skipped for
                        // quotas no longer in Quota.
                        stratumStored = new Hashtable();
                        query = string.Empty;
                        foreach (DataRow dr in dt.Rows)
                        {
                            respId = dr["Respondent"].ToString();
                            if (!respondentsIdsFiltered.ContainsKey(respId))
                            {
                                if (caseIdsConverted.ContainsKey(respId))
                                {
                                    respId = caseIdsConverted[respId].ToString();
                                }

                                if (!string.IsNullOrEmpty(query))
                                {
                                    query += ";";
                                }
                                if (!stratumStored.ContainsKey(respId))
                                {
                                    stratumStored.Add(respId, null);
                                    query += String.Format("DELETE FROM [Stratum] WHERE [StrRespondent]='{0}';", respId);
                                }
                                query += @"IF EXISTS (SELECT [QtQuotaId] FROM [Quota] WHERE [QtQuotaId]=" + dr["QuotaId"] + ") ";
                                query += " INSERT INTO [Stratum] ([StrRespondent],[StrStratum],[StrQuotaId],[IncrementValue]) VALUES (";
                                query += String.Format("'{0}',{1},{2},{3})", respId, dr["Stratum"], dr["QuotaId"], dr["IncrementValue"]);
                            }
                        }

                        if (!string.IsNullOrEmpty(query))
                        {
                            cmd.Transaction = _transaction;
                            // CommandType must go back to Text here because the Response loop left
                            // the shared command in stored-procedure mode.
                            cmd.CommandType = CommandType.Text;
                            cmd.CommandText = query;
                            cmd.ExecuteNonQuery();
                            query = string.Empty;
                        }
                    }
                    dt = _ds.Tables["Historic"];
                    if (dt != null)
                    {
                        query = string.Empty;
                        foreach (DataRow dr in dt.Rows)
                        {
                            respId = dr["Respondent"].ToString();
                            if (!respondentsIdsFiltered.ContainsKey(respId))
                            {
                                if (caseIdsConverted.ContainsKey(respId))
                                {
                                    respId = caseIdsConverted[respId].ToString();
                                }

                                cmd.Transaction = _transaction;
                                cmd.Parameters.Clear();
                                cmd.CommandType = CommandType.StoredProcedure;
                                // Each kept history row becomes one Sp_updaterespondenthistory
                                // call, with the case id already mapped to its server id.
                                cmd.CommandText = "Sp_updaterespondenthistory";

                                cmd.Parameters.Add(new SqlParameter("@ProjectId", dr["ProjectId"]));
                                cmd.Parameters.Add(new SqlParameter("@CollectMode", dr["CollectMode"]));
                                cmd.Parameters.Add(new SqlParameter("@HisRespondent", respId));
                                cmd.Parameters.Add(new SqlParameter("@HisCallNumber", dr["CallNumber"]));
                                cmd.Parameters.Add(new SqlParameter("@HisInterviewer", dr["Interviewer"]));
                                cmd.Parameters.Add(new SqlParameter("@HisResult", dr["Result"]));
                                cmd.Parameters.Add(new SqlParameter("@HisCallDate", dr["CallDate"]));
                                cmd.Parameters.Add(new SqlParameter("@HisTimeSlot", dr["TimeSlot"]));
                                cmd.Parameters.Add(new SqlParameter("@HisCallDuration", dr["CallDuration"]));
                                cmd.Parameters.Add(new SqlParameter("@HisDataType", dr["DataType"]));
                                cmd.Parameters.Add(new SqlParameter("@HisStartQuestion", dr["StartQuestion"]));
                                cmd.Parameters.Add(new SqlParameter("@HisEndQuestion", dr["EndQuestion"]));
                                cmd.Parameters.Add(new SqlParameter("@HisMonitoring", dr["Monitoring"]));
                                cmd.Parameters.Add(new SqlParameter("@HisDialerLine", dr["DialerLine"]));
                                cmd.Parameters.Add(new SqlParameter("@HisWait", dr["Wait"]));
                                cmd.Parameters.Add(new SqlParameter("@HisPause", dr["Pause"]));
                                cmd.Parameters.Add(new SqlParameter("@HisFileReference", dr["FileReference"]));
                                cmd.Parameters.Add(new SqlParameter("@HisPreviousCallDate", dr["PreviousCallDate"]));
                                cmd.Parameters.Add(new SqlParameter("@HisLifeState", dr["LifeState"]));
                                cmd.ExecuteNonQuery();
                                query = string.Empty;
                            }
                        }
                    }
                    dt = _ds.Tables["Note"];
                    if (dt != null)
                    {
                        query = string.Empty;
                        foreach (DataRow dr in dt.Rows)
                        {
                            respId = dr["Respondent"].ToString();
                            if (!respondentsIdsFiltered.ContainsKey(respId))
                            {
                                if (caseIdsConverted.ContainsKey(respId))
                                {
                                    respId = caseIdsConverted[respId].ToString();
                                }

                                cmd.Transaction = _transaction;
                                cmd.Parameters.Clear();
                                cmd.CommandType = CommandType.StoredProcedure;
                                // Notes follow the same per-row pattern through
                                // Sp_updaterespondentnote, with converted ids applied before the
                                // call.
                                cmd.CommandText = "Sp_updaterespondentnote";
                                cmd.Parameters.Add(new SqlParameter("@projectId", dr["ProjectId"]));
                                cmd.Parameters.Add(new SqlParameter("@UserId", dr["ModifiedBy"]));
                                cmd.Parameters.Add(new SqlParameter("@collectMode", dr["CollectMode"]));
                                cmd.Parameters.Add(new SqlParameter("@NotRespondent", respId));
                                cmd.Parameters.Add(new SqlParameter("@NotDateTime", dr["DateTime"]));
                                cmd.Parameters.Add(new SqlParameter("@NotInterv", dr["Interviewer"]));
                                cmd.Parameters.Add(new SqlParameter("@NotQuestion", dr["Question"]));
                                cmd.Parameters.Add(new SqlParameter("@NotMatrix", dr["Matrix"]));
                                cmd.Parameters.Add(new SqlParameter("@NotNote", dr["Note"]));
                                cmd.ExecuteNonQuery();
                                query = string.Empty;
                            }
                        }

                        if (!string.IsNullOrEmpty(query))
                        {
                            cmd.Transaction = _transaction;
                            cmd.CommandType = CommandType.Text;
                            cmd.CommandText = query;
                            cmd.ExecuteNonQuery();
                            query = string.Empty;
                        }
                    }

                    // TimeSlotHit is optional in the DataSet. Each kept row inserts a case and
                    // time slot pair only if that pair is not already present, so sending the same
                    // hit again adds nothing.
                    dt = _ds.Tables["TimeSlotHit"];
                    if (dt != null)
                    {
                        query = string.Empty;
                        foreach (DataRow dr in dt.Rows)
                        {
                            respId = dr["Respondent"].ToString();
                            if (!respondentsIdsFiltered.ContainsKey(respId))
                            {
                                if (caseIdsConverted.ContainsKey(respId))
                                {
                                    respId = caseIdsConverted[respId].ToString();
                                }
                                if (!string.IsNullOrEmpty(query))
                                {
                                    query += ";";
                                }
                                query += String.Format("IF NOT EXISTS (SELECT * FROM [TimeSlotHit] WHERE [TshRespondent]='{0}' AND [TshTimeSlot]={1}) ", respId, dr["TimeSlot"]);
                                query += "INSERT INTO [TimeSlotHit] ([TshRespondent],[TshTimeSlot]) VALUES(";
                                query += String.Format("'{0}',{1})", respId, dr["TimeSlot"]);
                            }
                        }

                        if (!string.IsNullOrEmpty(query))
                        {
                            // The type is reset to Text because the Note and Historic loops leave
                            // the shared command in stored-procedure mode.
                            cmd.CommandType = CommandType.Text;
                            cmd.Transaction = _transaction;
                            cmd.CommandText = query;
                            cmd.ExecuteNonQuery();
                            query = string.Empty;
                        }
                    }
                }

                // Reached only when every section ran. The catch below always rethrows, so a
                // completed call returns true and failures surface as exceptions.
                success = true;
            }
            catch (Exception exc)
            {
                Logger logger = LogManager.GetLogger("Torrira.Framework");
                logger.Trace("Web Service WriteProjectClientData agentId={0}, projectId = {1} Exception: {2}", _agentId, _projectId, exc.ToString());
                _errMsg = "WebService WriteProjectClientData_1: " + exc.Message;
                success = false;
                // On failure, server cases created from client ids in this call are deleted by id.
                // Any error in this cleanup is only logged, and the original exception is then
                // rethrown.
                if (respondentsInsertedIds != null)
                {
                    try
                    {
                        IDictionaryEnumerator ide = respondentsInsertedIds.GetEnumerator();
                        query = string.Empty;
                        while (ide.MoveNext())
                        {
                            query += String.Format("DELETE FROM [Respondent] WHERE [ResRespondent]='{0}';", ide.Key);
                        }

                        if (!string.IsNullOrEmpty(query))
                        {
                            new SqlCommand(query, _conn).ExecuteNonQuery();
                        }
                    }
                    catch (Exception exc2)
                    {
                        logger.Trace("Web Service WriteProjectClientData_1 agentId={0}, projectId = {1} Exception2 : {2}", _agentId, _projectId, exc2.ToString());
                    }
                }
                throw exc;
            }
            return success;
        }

        /// <summary>
        /// Entry point for a client merge. When the project has no database id it returns true
        /// without work, and _newToOldRespId stays null. Otherwise it opens one project connection
        /// and transaction, merges _ds in the normal pass, then _dsToKeep in the backup pass, and
        /// commits only after both. The passes share the reason dictionaries and id map; _errMsg
        /// and _dtUnassigned keep the second pass's values.
        /// </summary>
        [Obsolete("This function has been moved to the WebService, since this was the only usage")]
        public virtual bool WriteProjectClientData(int _projectId, int _agentId, DataSet _ds, DataSet _dsToKeep, DateTime _lastSync, out string _errMsg, out System.Collections.Specialized.NameValueCollection _newToOldRespId, out DataTable _dtUnassigned, out Dictionary<string, string> _reasonDiscarded, out Dictionary<string, string> _reasonReassign)
        {
            SqlConnection conn = null;
            bool success = false;
            SqlTransaction transaction = null;
            _reasonDiscarded = new Dictionary<string, string>();
            _reasonReassign = new Dictionary<string, string>();
            _newToOldRespId = null;
            _errMsg = string.Empty;
            _dtUnassigned = null;
            try
            {
                Logger logger = LogManager.GetLogger("Torrira.Framework");
                logger.Trace("WriteProjectClientData _agentId={0}, _projectId = {1}", _agentId, _projectId);
                // DoesProjectExists reports a missing project as false instead of throwing, so the
                // merge is skipped before any project connection is opened.
                if (!DoesProjectExists(_projectId))
                {
                    return true;
                }
                conn = GetProjectDatabaseConnection(_projectId);
                conn.Open();
                transaction = conn.BeginTransaction();

                _newToOldRespId = new System.Collections.Specialized.NameValueCollection();
                // Both passes use the same connection and transaction, so the backup pass sees the
                // rows the normal pass wrote. _newToOldRespId is passed by ref and collects new
                // ids from both passes.
                success = WriteProjectClientData(_projectId, conn, transaction, _agentId, _ds, false, _lastSync, out _errMsg, ref _newToOldRespId, out _dtUnassigned, ref _reasonDiscarded, ref _reasonReassign);
                if (success)
                {
                    success = WriteProjectClientData(_projectId, conn, transaction, _agentId, _dsToKeep, true, _lastSync, out _errMsg, ref _newToOldRespId, out _dtUnassigned, ref _reasonDiscarded, ref _reasonReassign);
                    if (success)
                    {
                        if (transaction != null)
                        {
                            transaction.Commit();
                            transaction = null;
                        }
                    }
                    else
                    {
                        if (transaction != null)
                        {
                            transaction.Rollback();
                            transaction = null;
                        }
                    }
                }
                else
                {
                    if (transaction != null)
                    {
                        transaction.Rollback();
                        transaction = null;
                    }
                }
            }
            catch (Exception exc)
            {
                // Any exception from either pass rolls back the shared transaction here and is
                // rethrown; the finally block then closes the connection.
                Logger logger = LogManager.GetLogger("Torrira.Framework");
                logger.Trace("WebService WriteProjectClientData _agentId={0}, _projectId = {1} Exception: {2}", _agentId, _projectId, exc.ToString());
                _errMsg = "WebService WriteProjectClientData_2: " + exc.Message;
                success = false;
                if (transaction != null)
                {
                    transaction.Rollback();
                    transaction = null;
                }
                throw exc;
            }
            finally
            {
                DataManager.CloseConnection(conn);
            }
            return success;
        }
        #endregion

        public virtual string CreateNewCase(int _projectId, int _assignedInterviewerId, int _timeZone)
        {
            // Always throws NotSupportedException, whatever the arguments.
            throw new NotSupportedException("This method was implement for CAPI until. You may implement it as needed for server needs");
        }

        public virtual DataTable GetLongTablesUsedInQuestionnaires(List<int> _questionnaireIds)
        {
            // [21, 22] gives "21,22"; an empty list is sent as "0".
            string questionnaireIds =
                string.Join(",", _questionnaireIds.ConvertAll(delegate
                (int _val) { return _val.ToString(); }).ToArray());

            if (string.IsNullOrEmpty(questionnaireIds))
            {
                questionnaireIds = "0";
            }

            SqlConnection conn = DataManager.CreateNewConnection();
            try
            {
                // Every long table is loaded first; rows not referenced by a question in the given
                // questionnaires are removed further down.
                SqlDataAdapter daLongTable = new SqlDataAdapter(new SqlCommand("VX_sp_GetLongTableList", conn)
                {
                    CommandType = CommandType.StoredProcedure,
                });
                DataTable dtlongTable = new DataTable();
                daLongTable.Fill(dtlongTable);

                SqlDataAdapter daGetQuestion = new SqlDataAdapter(new SqlCommand("VX_sp_GetQuestionsReferencingLongTables", conn)
                {
                    CommandType = CommandType.StoredProcedure,
                    Parameters =
					{
						new SqlParameter("@nvcQuestionnaireIds", questionnaireIds)
					}
                });
                DataTable dtQues = new DataTable();
                daGetQuestion.Fill(dtQues);
                List<string> ltName = new List<string>();
                foreach (DataRow drQues in dtQues.Rows)
                {
                    // Each question mask is reduced to a lowercase long table reference, and
                    // duplicates are ignored, so ltName holds distinct names.
                    string ltName1 = GetLongTableName(drQues["Mask"].ToString()).ToLower();
                    if (!ltName.Contains(ltName1))
                    {
                        ltName.Add(ltName1);
                    }
                }
                foreach (DataRow drLt in dtlongTable.Rows)
                {
                    // A long table is kept only if "ProjectDBName\LTName", lowercased, matches a
                    // name taken from a mask. For example, Torrira_Project_7 and LT_Cities give
                    // "torrira_project_7\lt_cities". Unmatched rows are deleted, and AcceptChanges
                    // removes them before the table is returned.
                    string lt = string.Format("{0}\\{1}", drLt["ProjectDBName"], drLt["LTName"]).ToLower();
                    if (!ltName.Contains(lt))
                    {
                        drLt.Delete();
                    }
                }
                dtlongTable.AcceptChanges();
                return dtlongTable;
            }
            finally
            {
                DataManager.CloseConnection(conn);
            }
        }

        /// <summary>
        /// Splits the lowercased mask on spaces and returns the first token containing "\lt_". For
        /// example, "Use Torrira_Project_7\LT_Cities here" gives "torrira_project_7\lt_cities".
        /// Null or no match gives "", which never equals a key built with a backslash.
        /// </summary>
        private string GetLongTableName(string _input)
        {
            if (_input != null)
            {
                foreach (string str in _input.ToLower().Split(' '))
                {
                    if (str.Contains("\\lt_"))
                    {
                        return str;
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Get Long table agsinst given id
        /// </summary>
        /// <param name="_longTableId">long table id to get values for</param>
        public virtual DataTable GetLongTable(int _longTableId)
        {
            SqlConnection conn = DataManager.CreateNewConnection();
            try
            {
                // Reads one long table by id from the main database; the adapter opens and closes
                // the connection for Fill.
                SqlDataAdapter daGetQuestion = new SqlDataAdapter(new SqlCommand("VX_sp_GetLongTable", conn)
                {
                    CommandType = CommandType.StoredProcedure,
                    Parameters =
					{
						new SqlParameter("@iLongTableId", _longTableId)
					}
                });
                DataTable ltTable = new DataTable();
                daGetQuestion.Fill(ltTable);
                return ltTable;
            }
            finally
            {
                DataManager.CloseConnection(conn);
            }
        }

        public virtual DataSet GetProjectMessagingContacts(int _projectId)
        {
            Logger logger = LogManager.GetLogger("Torrira.Framework");
            logger.Trace("GetProjectMessagingContacts _projectId={0}", _projectId);
            SqlConnection conn = null;
            DataSet ds = null;
            try
            {
                // Runs on the main database and returns every result set of the procedure without
                // renaming them.
                conn = DataManager.CreateNewConnection();
                SqlDataAdapter sda = new SqlDataAdapter(new SqlCommand("VX_sp_GetMessagingContacts", conn)
                {
                    CommandType = CommandType.StoredProcedure,
                    Parameters =
					{
						new SqlParameter("@projectContainerId", _projectId)
					}
                });
                ds = new DataSet();
                sda.Fill(ds);
                return ds;
            }
            finally
            {
                DataManager.CloseConnection(conn);
            }
        }
        public virtual DataTable GetTimeSlots(int _projectContainerId)
        {
            VxDbClient dbClient = new VxDbClient(VxDbType.Sql, DataManager.CreateNewConnection().ConnectionString);
            try
            {
                DataSet ds = null;
                ds = dbClient.ExecuteStoredProc("VX_sp_GetTimeSlots", new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@iProjectContainerId", _projectContainerId)});
                if (ds != null && ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
                return null;
            }
            finally
            {
                dbClient.CloseConnection();
            }
        }
        public virtual DataTable GetTimeShifts(int _projectContainerId)
        {
            VxDbClient dbClient = new VxDbClient(VxDbType.Sql, DataManager.CreateNewConnection().ConnectionString);
            try
            {
                DataSet ds = null;
                ds = dbClient.ExecuteStoredProc("VX_sp_GetShifts", new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@iProjectContainerId", _projectContainerId)});
                if (ds != null && ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
                return null;
            }
            finally
            {
                dbClient.CloseConnection();
            }
        }
        public List<int> CheckPausedModules(List<int> _idsToCheck)
        {
            SqlConnection conn = null;
            DataSet ds = null;
            String query = "";
            List<int> arrRes = new List<int>();
            try
            {
            	// Builds an unquoted id list, for example [12, 15] gives "12,15". An empty input
            	// skips the query and returns an empty list without opening a connection.
            	for (int a = 0; a < _idsToCheck.Count; a++)
            	{
            		if (a > 0) query += ",";
            		query += _idsToCheck[a];
            	}
                if (query.Length > 0)
                {
                    // Only ids whose tblObjects row has State 2 are returned, each once because of
                    // DISTINCT. The cast below requires k_Id to hold an int.
                    query = @"SELECT DISTINCT [k_Id] FROM [tblObjects] WHERE [State] = 2 AND [k_Id] IN (" + query + ")";
                    conn = DataManager.CreateNewConnection();
                    conn.Open();
                    SqlDataAdapter sda = new SqlDataAdapter(query, conn);
                    ds = new DataSet();
                    sda.Fill(ds);
                	foreach (DataRow dr in ds.Tables[0].Rows)
                	{
                		arrRes.Add((Int32)dr["k_Id"]);
                	}
                }
                return arrRes;
            }
            finally
            {
                // The DataSet is cleared and disposed only after its rows were copied into arrRes,
                // so the returned list is unaffected.
                if (ds != null)
                {
                    ds.Clear();
                    ds.Dispose();
                    ds = null;
                }
                if (conn != null)
                {
                    DataManager.CloseConnection(conn);
                }
            }
        }

        public virtual DataTable GetLabels(int _projectContainerId)
        {
            VxDbClient dbClient = new VxDbClient(VxDbType.Sql, DataManager.CreateNewConnection().ConnectionString);
            try
            {
                DataSet ds = null;
                ds = dbClient.ExecuteStoredProc("VX_sp_GetLabelsForCAPI", new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@projetContainerId", _projectContainerId)});
                if (ds != null && ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
                return null;
            }
            finally
            {
                dbClient.CloseConnection();
            }
        }
        public virtual DataTable GetAgentNames(int _projectContainerId)
        {
            // Runs on the project database; the first result set is returned, or null when the
            // procedure gives none.
            SqlConnection conn = this.GetProjectDatabaseConnection(_projectContainerId);
            try
            {
                SqlDataAdapter da = new SqlDataAdapter(new SqlCommand("VX_sp_GetAgentsNames", conn) { CommandType = CommandType.StoredProcedure });
                DataSet ds = new DataSet();
                da.Fill(ds);

                if (ds != null && ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
                return null;
            }
            finally
            {
                DataManager.CloseConnection(conn);
            }
        }
        public virtual DataTable GetTaskSynchLogs(Guid _taskId)
        {
            SqlConnection conn = DataManager.CreateNewConnection();
            try
            {
                // The Guid is formatted with its default hyphenated ToString inside quotes, and
                // rows are matched on LogDetailId equal to that text.
                SqlDataAdapter sqlDataAdapter = new SqlDataAdapter("SELECT * FROM [SynchroLogDetails] WHERE [LogDetailId]='" + _taskId.ToString() + "'", conn);
                DataTable dataTable = new DataTable();
                sqlDataAdapter.Fill(dataTable);
                return dataTable;
            }
            finally
            {
                DataManager.CloseConnection(conn);
            }
        }

        /// <summary>
        /// Performs the same lookup as GetProjectDatabaseId but reports absence as false instead of
        /// throwing. WriteProjectClientData, GetDeassignedCases, GetUpdateQuotasStoredProc and
        /// AdjustQuotasAgent use it as a guard before opening the project connection.
        /// </summary>
        private bool DoesProjectExists(int _projectId)
        {
            //Retrive the database id and verify if not equal to null
            SqlConnection conn = DataManager.CreateNewConnection();
            try
            {
                SqlCommand cmd = new SqlCommand("VX_sp_GetProjectDatabaseId", conn);
                cmd.Parameters.Add(new SqlParameter("@iProjectId", _projectId));
                cmd.CommandType = CommandType.StoredProcedure;
                conn.Open();
                object val = cmd.ExecuteScalar();
                if ((val != null) && (val != DBNull.Value))
                {
                    int id;
                    if (int.TryParse(val.ToString(), out id))
                    {
                        return true;
                    }
                }
                return false;
            }
            finally
            {
                DataManager.CloseConnection(conn);
            }
        }
        public virtual DataTable GetImportedFields(int _projectContainerId)
        {
            VxDbClient dbClient = new VxDbClient(VxDbType.Sql, DataManager.CreateNewConnection().ConnectionString);
            try
            {
                DataSet ds = null;
                ds = dbClient.ExecuteStoredProc("VX_sp_GetImportedFields", new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@iProjectContainerId", _projectContainerId)});
                if (ds != null && ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
                return null;
            }
            finally
            {
                dbClient.CloseConnection();
            }
        }
        public virtual DataTable GetProjectDatabaseIdsInFolders(List<int> _projectFolderIds)
        {
            // Unlike the other list methods, an empty list here is sent as an empty string rather
            // than "0".
            string projectFolderIds = string.Join(",", _projectFolderIds.ConvertAll<string>((_v) => { return _v.ToString(); }).ToArray<string>());

            SqlConnection conn = DataManager.CreateNewConnection();
            try
            {
                SqlDataAdapter da = new SqlDataAdapter(new SqlCommand("VX_sp_GetProjectDatabaseIdsInFolders", conn) { CommandType = CommandType.StoredProcedure, Parameters = { new SqlParameter("@vcProjectFolderIds", projectFolderIds) } });
                DataTable dt = new DataTable();
                da.Fill(dt);

                return dt;
            }
            finally
            {
                DataManager.CloseConnection(conn);
            }
        }

        public DataTable GetDeassignedCases(int _projectId, string _casesList, int _agentId)
        {
            SqlConnection conn = DataManager.CreateNewConnection();
            DataSet ds = null;
            try
            {
                Logger logger = LogManager.GetLogger("Torrira.Framework");
                logger.Trace("GetDeassignedCases _agentId={0}, _projectId = {1}", _agentId, _projectId);
                // Returns null when the project has no database id, and also when the procedure
                // gives no result set. _casesList is passed on as given.
                if (!DoesProjectExists(_projectId))
                {
                    return null;
                }

                // conn now holds the project connection, and the finally block closes whichever
                // connection conn refers to.
                conn = GetProjectDatabaseConnection(_projectId);
                conn.Open();

                SqlDataAdapter da = new SqlDataAdapter(new SqlCommand("VX_Sp_GetDeassignedCases", conn) { Parameters = { new SqlParameter("@listOfCases", _casesList), new SqlParameter("@userId", _agentId), new SqlParameter("@projectId", _projectId) }, CommandType = CommandType.StoredProcedure });
                ds = new DataSet();
                da.Fill(ds);
                if (ds.Tables.Count == 0)
                {
                    return null;
                }

                return ds.Tables[0];
            }
            finally
            {
                DataManager.CloseConnection(conn);
            }
        }

        public DataTable GetProjectsForGrid(int _contextId, int _userId, string _columnsList, string _filter, string _sortOrder, int _startIndex, int _endIndex, int _getCount, int _useSecurity, string _accessKeyName, int _schemaOnly)
        {
            SqlConnection conn = null;
            SqlCommand cmd = null;
            DataTable dt = null;

            try
            {
                conn = DataManager.CreateNewConnection();
                conn.Open();

                // The procedure runs only when the connection reached the Open state. Otherwise dt
                // stays null and null is returned. The paging, count, security and schema
                // arguments are passed through unchanged.
                if (System.Data.ConnectionState.Open == conn.State)
                {
                    cmd = new SqlCommand("VX_listsp_GetProjects", conn);

                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("@contextId", _contextId));
                    cmd.Parameters.Add(new SqlParameter("@userId", _userId));
                    cmd.Parameters.Add(new SqlParameter("@nvcColumnsList", _columnsList));
                    cmd.Parameters.Add(new SqlParameter("@nvcFilter", _filter));
                    cmd.Parameters.Add(new SqlParameter("@nvcSortOrder", _sortOrder));
                    cmd.Parameters.Add(new SqlParameter("@iStartIndex", _startIndex));
                    cmd.Parameters.Add(new SqlParameter("@iEndIndex", _endIndex));
                    cmd.Parameters.Add(new SqlParameter("@getCount", _getCount));
                    cmd.Parameters.Add(new SqlParameter("@useSecurity", _useSecurity));
                    cmd.Parameters.Add(new SqlParameter("@accessKeyName", _accessKeyName));
                    cmd.Parameters.Add(new SqlParameter("@schemaOnly", _schemaOnly));

                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    dt = new DataTable();

                    da.Fill(dt);
                }
            }
            catch (Exception exc)
            {
                // Errors are logged as errors, not traces, then rethrown. The finally block
                // disposes the command and closes and disposes the connection.
                Logger logger = LogManager.GetLogger("Torrira.Framework");
                logger.ErrorException("ViewData.GetProjectsForGrid ", exc);
                throw;
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                    cmd = null;
                }

                if (conn != null)
                {
                    if (System.Data.ConnectionState.Open == conn.State)
                    {
                        conn.Close();
                    }
                    conn.Dispose();
                }
            }

            return dt;
        }

        public virtual string GetUpdateQuotasStoredProc(int _projectContainerId)
        {
            SqlConnection conn = DataManager.CreateNewConnection();
            try
            {
                Logger logger = LogManager.GetLogger("Torrira.Framework");
                logger.Trace("GetUpdateQuotasStoredProc _projectContainerId={0}", _projectContainerId);
                // Returns an empty string for a project without a database id, before any project
                // connection is opened.
                if (!DoesProjectExists(_projectContainerId))
                {
                    return string.Empty;
                }
                conn = GetProjectDatabaseConnection(_projectContainerId);
                conn.Open();
                // sp_HelpText returns a procedure's definition as rows of text. Appending them in
                // row order rebuilds the text of sp_RecomputeStratumAndQuotasCapiClient as stored
                // in the project database.
                String recomputeQuotaQuery = "EXEC sp_HelpText 'sp_RecomputeStratumAndQuotasCapiClient'";
                SqlCommand cmd = new SqlCommand(recomputeQuotaQuery, conn);
                DataTable dt = new DataTable();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(dt);
                StringBuilder sbuilder = new StringBuilder();
                foreach (DataRow dr in dt.Rows)
                {
                    sbuilder.Append(dr[0].ToString());
                }
                return sbuilder.ToString();
            }
            finally
            {
                DataManager.CloseConnection(conn);
            }
        }

        public void AdjustQuotasAgent(int _projectContainerId, int _userId)
        {
            SqlConnection conn = DataManager.CreateNewConnection();
            try
            {
                Logger logger = LogManager.GetLogger("Torrira.Framework");
                logger.Trace("AdjustQuotasAgent _projectContainerId={0}", _projectContainerId);
                // A project without a database id makes this return silently. Otherwise the user
                // id is passed to sp_AdjustQuotaAgent as its agent id.
                if (!DoesProjectExists(_projectContainerId))
                {
                    return;
                }
                conn = GetProjectDatabaseConnection(_projectContainerId);
                conn.Open();
                SqlCommand cmd = new SqlCommand("sp_AdjustQuotaAgent", conn)
                {
                    CommandType = CommandType.StoredProcedure,
                    Parameters =
					{
						new SqlParameter("@agentId ", _userId)
					}
                };
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DataManager.CloseConnection(conn);
            }
        }

        public DataTable GetProjectCAWIModules(int _projectId)
        {
            Logger logger = LogManager.GetLogger("Torrira.Framework");
            logger.Trace("GetProjectCAWIModules _projectId={0}", _projectId);
            // The using blocks dispose the connection, command and adapter even when Fill throws.
            using (SqlConnection conn = DataManager.CreateNewConnection())
            {
                conn.Open();
                using (SqlCommand cmd = new SqlCommand("VX_sp_GetProjectCAWIModules", conn))
                {

                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("@iProjectId ", _projectId));
                    using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                    {
                        DataTable dt = new DataTable();
                        da.Fill(dt);
                        return dt;
                    }
                }
             }
        }

        public int GetProjectCAWIModuleCount(int _projectId)
        {
            Logger logger = LogManager.GetLogger("Torrira.Framework");
            logger.Trace("GetProjectCAWIModules _projectId={0}", _projectId);
            using (SqlConnection conn = DataManager.CreateNewConnection())
            {
                conn.Open();

                using (SqlCommand cmd = new SqlCommand("VX_sp_GetProjectCAWIModuleCount", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("@iProjectId ", _projectId));
                    object val = cmd.ExecuteScalar();
                    if ((val != null) && (val != DBNull.Value))
                    {
                    	// Convert.ToInt32 accepts any numeric scalar type. A null or DBNull result
                    	// gives 0.
                    	return Convert.ToInt32(val);
                    }
                    return 0;
                }
            }
        }
        public string GetModuleUrl(int _moduleId)
        {
            Logger logger = LogManager.GetLogger("Torrira.Framework");
            logger.Trace("GetModuleUrl _moduleId={0}", _moduleId);
            using (SqlConnection conn = DataManager.CreateNewConnection())
            {
                conn.Open();

                using (SqlCommand cmd = new SqlCommand("VX_sp_GetModuleUrl", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("@iModuleId ", _moduleId));
                    object val = cmd.ExecuteScalar();
                    if ((val != null) && (val != DBNull.Value))
                    {
                        // The scalar's text is returned, or "" when the module has no value.
                        return val.ToString();
                    }
                    return "";
                }
            }
        }
        public bool IsModuleStarted(int _moduleId)
        {
            using (SqlConnection conn = DataManager.CreateNewConnection())
            {
                conn.Open();

                using (SqlCommand cmd = new SqlCommand("VX_sp_GetModuleState", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("@iModuleId", _moduleId));
                    object val = cmd.ExecuteScalar();
                    if ((val != null) && (val != DBNull.Value))
                    {
                    	// Returns true only when the module's state converts to 3. A missing state
                    	// or any other value gives false.
                    	return Convert.ToInt32(val) == 3;
                    }
                    return false;
                }
            }
        }
        public DataTable GetRespondentFilters(int _projectId)
        {
            try
            {
                using (SqlConnection conn = DataManager.CreateNewConnection())
                {
                    using (SqlCommand cmd = new SqlCommand("VX_sp_GetRespondentFilters", conn))
                    {
                        cmd.Parameters.Add(new SqlParameter("@iProjectId", _projectId));
                        cmd.CommandType = CommandType.StoredProcedure;
                        // The connection is never opened explicitly here. Fill opens it for the
                        // query and closes it, and the using block disposes it.
                        SqlDataAdapter sda = new SqlDataAdapter(cmd);
                        DataTable dt = new DataTable();
                        sda.Fill(dt);
                        return dt;
                    }
                }
            }
            catch (Exception exc)
            {
                Logger logger = LogManager.GetLogger("Torrira.Framework");
                logger.ErrorException(exc.Message, exc);
                throw;
            }
        }
        public int CreateRespondentFilter(int _projectId, string _name, string _dataXML, string _type)
        {
            try
            {
                using (SqlConnection conn = DataManager.CreateNewConnection())
                {
                    using (SqlCommand cmd = new SqlCommand("VX_sp_CreateRespondentFilter", conn))
                    {
                        conn.Open();
                        cmd.Parameters.Add(new SqlParameter("@iProjectId", _projectId));
                        cmd.Parameters.Add(new SqlParameter("@nvcName", _name));
                        cmd.Parameters.Add(new SqlParameter("@nvcDataXML", _dataXML));
                        cmd.Parameters.Add(new SqlParameter("@nvcType", _type));
                        cmd.CommandType = CommandType.StoredProcedure;
                        object val = cmd.ExecuteScalar();
                        if ((val != null) && (val != DBNull.Value))
                        {
                            // The scalar result is returned as an int, for example a returned 15
                            // gives 15. A null or DBNull result gives 0.
                            return Convert.ToInt32(val);
                        }
                    }

                    return 0;
                }
            }
            catch (Exception exc)
            {
                Logger logger = LogManager.GetLogger("Torrira.Framework");
                logger.ErrorException(exc.Message, exc);
                throw;
            }
        }
        public void UpdateRespondentFilter(int _projectId, int _filterId, string _name, string _dataXML, string _type)
        {
            try
            {
                using (SqlConnection conn = DataManager.CreateNewConnection())
                {
                    using (SqlCommand cmd = new SqlCommand("VX_sp_UpdateRespondentFilter", conn))
                    {
                        conn.Open();
                        cmd.Parameters.Add(new SqlParameter("@iProjectId", _projectId));
                        cmd.Parameters.Add(new SqlParameter("@iFilterId", _filterId));
                        cmd.Parameters.Add(new SqlParameter("@nvcName", _name));
                        cmd.Parameters.Add(new SqlParameter("@nvcDataXML", _dataXML));
                        cmd.Parameters.Add(new SqlParameter("@nvcType", _type));
                        cmd.CommandType = CommandType.StoredProcedure;
                        // The affected-row count is not checked, so an update matching no filter
                        // completes without error. Exceptions are logged and rethrown as in the
                        // other filter methods.
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception exc)
            {
                Logger logger = LogManager.GetLogger("Torrira.Framework");
                logger.ErrorException(exc.Message, exc);
                throw;
            }
        }
        public DataTable GetProjectHierarchy(int _projectId)
        {
            try
            {
                using (SqlConnection conn = DataManager.CreateNewConnection())
                {
                    using (SqlCommand cmd = new SqlCommand("VX_sp_GetObjectHierarchy", conn))
                    {
                        // The project id is passed as the object id, so the hierarchy returned is
                        // that of the project's own object row.
                        cmd.Parameters.Add(new SqlParameter("@iObjectId", _projectId));
                        cmd.CommandType = CommandType.StoredProcedure;
                        SqlDataAdapter sda = new SqlDataAdapter(cmd);
                        DataTable dt = new DataTable();
                        sda.Fill(dt);
                        return dt;
                    }
                }
            }
            catch (Exception exc)
            {
                Logger logger = LogManager.GetLogger("Torrira.Framework");
                logger.ErrorException(exc.Message, exc);
                throw;
            }
        }
    }
}
