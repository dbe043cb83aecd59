using System;
using System.Collections.Generic;
using System.Data;

using Torrira.Common.DataAccessLayer;

namespace Torrira.Data.Reporting
{
    /// <summary>
    /// A project (questionnaire) that reports are run on; its name is filled from the directory
    /// server by the callers.
    /// </summary>
    [Serializable]
    public class Project : Object
    {
        internal Project(int _id, DataRow _dataRow) : base(_id, _dataRow)
        {
            if (Values != null && Values.ContainsKey("Name") && Values["Name"] != DBNull.Value)
            {
                Name = Values["Name"].ToString();
            }
        }

        /// <summary>
        /// The project's statistic variables: Text is the name, Value the definition
        /// ("name$Tx low high"), Valid "1" for a usable one.
        /// </summary>
        public DataTable GetVariables()
        {
            return DbConnection.CreateReportingDbClient().ExecuteStoredProc("RPT_sp_GetProjectVariables",
                new VxDbParameter[] { new VxDbParameter(VxDbType.Sql, "@iProjectId", Id) }).Tables[0];
        }
    }

    /// <summary>
    /// The projects the current directory server user sees (Id, ParentId, Name), and the projects
    /// assigned to each report.
    /// </summary>
    [Serializable]
    public class ProjectCollection : Collection
    {
        private const string tableName = "Project";

        internal ProjectCollection() { }

        protected override Object CreateInstance(int _id, DataRow _dataRow)
        {
            return new Project(_id, _dataRow);
        }

        protected override DataSet ObjectDataSet
        {
            get
            {
                // Like the project groups, there is nothing to list without a directory client.
                if (Manager.DirectoryServerClient == null)
                {
                    return null;
                }
                DataTable details = Manager.DirectoryServerClient.GetProjects().GetDataTable();
                details.TableName = tableName;
                DataSet ds = new DataSet();
                ds.Tables.Add(details);
                return ds;
            }
        }

        public Project GetProject(int _id)
        {
            return GetObject(_id, "Id") as Project;
        }

        /// <summary>
        /// The visible projects with a FullPath column: the directory path the directory server gives
        /// for each project (its FullName).
        /// </summary>
        public DataSet GetProjectsWithFullPath()
        {
            DataSet ds = DataSet;
            if (ds != null && ds.Tables.Count > 0 && !ds.Tables[0].Columns.Contains("FullPath"))
            {
                DataTable table = ds.Tables[0];
                table.Columns.Add("FullPath");
                foreach (DataRow row in table.Rows)
                {
                    row["FullPath"] = table.Columns.Contains("FullName") ? row["FullName"] : row["Name"];
                }
            }
            return ds;
        }

        /// <summary>The rows of GetProjectsWithFullPath for one project id.</summary>
        public DataRow[] GetProjectsWithFullPath(int _projectId)
        {
            DataSet ds = GetProjectsWithFullPath();
            return ds == null || ds.Tables.Count == 0 ? new DataRow[0] : ds.Tables[0].Select("Id=" + _projectId);
        }

        /// <summary>
        /// Ids of the directory server's projects of some kinds, all projects regardless of
        /// permissions.
        /// </summary>
        private static DataTable GetProjectIds(params uint[] _kinds)
        {
            DataTable ids = new DataTable();
            ids.Columns.Add("Id", typeof(int));
            if (Manager.DirectoryServerClient == null)
            {
                return ids;
            }
            foreach (uint kind in _kinds)
            {
                foreach (DataRow row in Manager.DirectoryServerClient.GetDataListFromItemID(0, DirectoryServer.VxItemType.TYPE_GROUPACTION, kind, true).GetDataTable().Rows)
                {
                    ids.Rows.Add(Convert.ToInt32(row["ID"]));
                }
            }
            return ids;
        }

        /// <summary>Projects that hold a project database: the interviewer projects.</summary>
        public DataTable GetProjectsDbId()
        {
            return GetProjectIds(DirectoryServer.DirSrvCDLL.KIND_PROJECT_INTERVIEWER);
        }

        /// <summary>Projects that are not modules of a project: interviewer projects and number servers.</summary>
        public DataTable GetProjectsNonModuleId()
        {
            return GetProjectIds(DirectoryServer.DirSrvCDLL.KIND_PROJECT_INTERVIEWER, DirectoryServer.DirSrvCDLL.KIND_PROJECT_NUMBER_SERVER);
        }

        /// <summary>Pronto IVR modules.</summary>
        public DataTable GetProntoIVRModuleId()
        {
            return GetProjectIds(DirectoryServer.DirSrvCDLL.KIND_PROJECT_IVRMM);
        }

        /// <summary>
        /// The tree rows of a portal user's projects: one Project row for each allowed project and,
        /// with modules, a Module row for each other project of the same parent.
        /// </summary>
        public DataSet GetProjectsForVICPortalUser(List<int> _projectIds, bool _includeModules)
        {
            DataSet projects = DataSet;
            if (projects == null || projects.Tables.Count == 0)
            {
                return null;
            }
            DataTable tree = new DataTable();
            tree.Columns.Add("NodeId", typeof(string));
            tree.Columns.Add("NodeLabel", typeof(string));
            tree.Columns.Add("ParentNodeId", typeof(string));
            tree.Columns.Add("NodeType", typeof(string));
            tree.Columns.Add("Icon", typeof(string));
            tree.Columns.Add("Id", typeof(int));
            tree.Columns.Add("ParentId", typeof(int));
            foreach (int id in _projectIds)
            {
                foreach (DataRow project in projects.Tables[0].Select("Id=" + id))
                {
                    int parentId = Convert.ToInt32(project["ParentId"]);
                    tree.Rows.Add("O:" + id, project["Name"], "", "Project", "~/icons/ico16_projects.gif", id, parentId);
                    if (_includeModules)
                    {
                        foreach (DataRow module in projects.Tables[0].Select("ParentId=" + parentId + " AND Id<>" + id))
                        {
                            tree.Rows.Add("O:" + module["Id"], module["Name"], "", "Module", "~/icons/ico16_module.png", Convert.ToInt32(module["Id"]), parentId);
                        }
                    }
                }
            }
            DataSet ds = new DataSet();
            ds.Tables.Add(tree);
            return ds;
        }

        /// <summary>
        /// Visible projects by id, with their names.
        /// </summary>
        public Dictionary<uint, string> Dictionary
        {
            get
            {
                Dictionary<uint, string> projects = new Dictionary<uint, string>();
                DataSet ds = DataSet;
                if (ds != null && ds.Tables.Count > 0)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        projects[Convert.ToUInt32(row["Id"])] = row["Name"].ToString();
                    }
                }
                return projects;
            }
        }

        /// <summary>
        /// Ids of the projects assigned to a report that are not deleted.
        /// </summary>
        public List<int> GetIds(int _reportId)
        {
            List<int> ids = new List<int>();
            DataSet ds = DbConnection.CreateReportingDbClient().ExecuteStoredProc("RPT_sp_GetReportProject",
                                                    new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@vcLanguageId", Manager.CurrentDataLanguage),
                                                    new VxDbParameter(VxDbType.Sql, "@nvcFilter", "IsDeleted = 0 AND ReportId = " + _reportId.ToString())});
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                ids.Add(Convert.ToInt32(row["ProjectId"]));
            }
            return ids;
        }

        /// <summary>
        /// The projects assigned to a report.
        /// </summary>
        public List<Project> Get(Report _report)
        {
            List<Project> projects = new List<Project>();
            foreach (int id in GetIds(_report.Id))
            {
                projects.Add(GetProject(id));
            }
            return projects;
        }
    }
}
