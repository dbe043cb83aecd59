/*
 * Reads and deletes saved tasks in tblTask. Each call gets its own database client from
 * TaskServerConfig.GetDBClient. The public methods catch their own exceptions, log them through
 * VxLogger and do not rethrow, so a failure shows up as a fallback result instead: an empty or
 * partial array, an empty TaskInfo, null, or empty tables. Static lock objects make calls that
 * share an object run one at a time. makeWhereClose builds the optional filters for RetrieveTasks,
 * and GetTaskInfo turns a result row into a TaskInfo for every lookup.
 */
using System;
using System.Collections;
using System.Data;
using Torrira.Common.DataAccessLayer;
using Torrira.Common.Logging;
using Torrira.Task.BaseLib;

namespace Torrira.Task.ServerSrv
{
    public class SavedTaskManager
    {
        private static object lckDeleteTask = new object();
        /// <summary>
        /// RetrieveTasks, both RetrieveTask overloads that take a time zone, and RetrieveTaskByName
        /// all lock on this object, so none of them run at the same time as another. The passport
        /// overload takes no lock.
        /// </summary>
        private static object lckRetrieveTasks = new object();
        private static object lckGetTask = new object();
        private static object lckGetUIListsData = new object();

        /// <summary>
        /// Deletes a saved task, the schedule links it owns, and any schedule used by no other
        /// task.
        /// </summary>
        public static void DeleteTask(string _taskId)
        {
            lock (lckDeleteTask)
            {
                try
                {
                    // The client is fetched outside the inner try, so a failure here reaches the
                    // outer catch and its own log message.
                    VxDbClient dbClient = TaskServerConfig.GetDBClient();
                    try
                    {
                        VxDbParameter[] dbParams = { new VxDbParameter(VxDbType.Sql, "@taskId", _taskId) };
                        // The three deletes share one transaction that is committed only after all
                        // of them succeed. Order matters: orphan schedules are found through
                        // tblTaskSchedules, so they must be removed before the link rows that
                        // identify them.
                        dbClient.BeginTransaction();

                        // Deletes only schedules whose single link points to this task. Example:
                        // if schedule S is linked to tasks A and B and schedule T only to A,
                        // deleting A removes T and keeps S, because S still has a link from B.
                        string sqlQuery = @"DELETE FROM tblSchedule WHERE scheduleId IN ( SELECT s.scheduleId FROM tblSchedule s INNER JOIN tblTaskSchedules ts ON ts.scheduleId = s.scheduleId WHERE ts.taskId = @taskId AND (SELECT COUNT(ts2.[scheduleId]) FROM [tblTaskSchedules] ts2 WHERE ts2.[scheduleId] = ts.[scheduleId]) = 1)";
                        dbClient.ExecuteNonQuery(sqlQuery, dbParams);

                        sqlQuery = @"DELETE FROM tblTaskSchedules WHERE taskId = @taskId";
                        dbClient.ExecuteNonQuery(sqlQuery, dbParams);

                        sqlQuery = @"DELETE  tblTask WHERE taskId = @taskId";
                        dbClient.ExecuteNonQuery(sqlQuery, dbParams);

                        dbClient.CommitTransaction();
                    }
                    catch (Exception ex)
                    {
                        VxLogger.Instance.LogError("Error delete the task Task Id : " + _taskId, ex);
                    }
                } catch (Exception ex)
                {
                    VxLogger.Instance.LogError("Unable to create project DB Client", ex);
                }
            }
        }

        /// <summary>
        /// Lists saved tasks, optionally filtered by class name and project. savedOn is converted
        /// from UTC with the numeric offset in _localTimeZone.
        /// </summary>
        public static TaskInfo[] RetrieveTasks(int? _projectId, string _localTimeZone, string _taskClassName)
        {
            lock (lckRetrieveTasks)
            {
                ArrayList taskInfoArray = new ArrayList();
                try
                {
                    // string.Format with no arguments returns the text unchanged. The filters are
                    // appended after the join.
                    string sqlQuery = string.Format("select t.taskId, t.machineId, t.applicationId, t.taskBodyXML, IsNull(tblObjects.Name, '') as userId, t.projectId, t.taskTitle, dbo.VX_fn_FromUTC(t.savedOn, @tz) as savedOn, t.TaskClassName from tblTask t left outer join tblObjects on tblobjects.k_id = t.userid");

                    VxDbClient dbClient = TaskServerConfig.GetDBClient();
                    string whereClose = string.Empty;
                    ArrayList whereParameters = new ArrayList();

                    // Conditions are added in call order. With both filters the clause is " WHERE
                    // t.TaskClassName=@TaskClassName  AND  t.projectId=@ProjectId". With neither,
                    // no WHERE is added and every task is returned.
                    if (!string.IsNullOrEmpty(_taskClassName))
                    {
                        whereParameters.Add(new VxDbParameter(VxDbType.Sql, "@TaskClassName", _taskClassName));
                        makeWhereClose(ref whereClose, "t.TaskClassName=@TaskClassName");
                    }

                    if (_projectId != null)
                    {
                        whereParameters.Add(new VxDbParameter(VxDbType.Sql, "@ProjectId", _projectId));
                        makeWhereClose(ref whereClose, "t.projectId=@ProjectId");
                    }

                    // A null or non-numeric offset leaves timezone at 0, because TryParse writes 0
                    // on failure. For example, "abc" gives 0 and "-5" gives -5. @tz is added in
                    // every case because the SELECT list uses it.
                    int timezone = 0;
                    int.TryParse(_localTimeZone, out timezone);
                    whereParameters.Add(new VxDbParameter(VxDbType.Sql, "@tz", timezone));

                    VxDbParameter[] stringArray = (VxDbParameter[])whereParameters.ToArray(typeof(VxDbParameter));
                    sqlQuery += whereClose;
                    var tasks = dbClient.ExecuteQuery(sqlQuery, stringArray);

                    // When filtering by project, the result starts with a placeholder entry that
                    // has an empty Guid, empty strings, int.MinValue and DateTime.MinValue, and
                    // carries only the project id. Database rows follow it.
                    if (_projectId != null)
                        taskInfoArray.Add(new TaskInfo(Guid.Empty, string.Empty, _projectId.ToString(), string.Empty, string.Empty, int.MinValue, string.Empty, DateTime.MinValue));

                    foreach (DataRow dataRow in tasks.Tables[0].Rows)
                    {
                        taskInfoArray.Add(GetTaskInfo(dataRow));
                    }
                }
                catch (Exception ex)
                {
                    VxLogger.Instance.LogError("Error get Schedulled Task Infos applicationid/projectid  : ", ex);
                }
                // If the query or a row conversion fails, the array holds only what was added
                // before the failure: nothing, the placeholder, or some of the rows.
                return (TaskInfo[])taskInfoArray.ToArray(typeof(TaskInfo));
            }
        }

        /// <summary>
        /// Returns the first row whose taskTitle matches. If titles repeat, which row comes back
        /// depends on the database. No match or an error returns a default-constructed TaskInfo,
        /// not null.
        /// </summary>
        public static TaskInfo RetrieveTask(string _taskName, string _localTimeZone)
        {
            lock (lckRetrieveTasks)
            {
                DataSet taskInfoResultSet = null;
                try
                {
                    string sql = "select t.taskId, t.machineId, t.applicationId, t.taskBodyXML, IsNull(tblObjects.Name, '') as userId, t.projectId, t.taskTitle, t.savedOn as savedOn,t.TaskClassName " +
                        "from tblTask t left outer join tblObjects on tblobjects.k_id = t.userid where t.taskTitle = @taskTitle";

                    VxDbParameter[] dbParams = { new VxDbParameter(VxDbType.Sql, "@taskTitle", _taskName) };

                    VxDbClient dbClient = TaskServerConfig.GetDBClient();
                    taskInfoResultSet = dbClient.ExecuteQuery(sql, dbParams);
                    if (taskInfoResultSet.Tables[0].Rows.Count > 0)
                        return GetTaskInfo(taskInfoResultSet.Tables[0].Rows[0]);
                }
                catch (Exception ex)
                {
                    VxLogger.Instance.LogError("Error get Schedulled Task Infos applicationid/projectid  : ", ex);
                }
            }
            return new TaskInfo();
        }

        public static TaskInfo RetrieveTask(Guid taskId, string localTimeZone)
        {
            lock (lckRetrieveTasks)
            {
                DataSet taskInfoResultSet = null;
                try
                {
                    string sql = "select t.taskId, t.machineId, t.applicationId, t.taskBodyXML, IsNull(tblObjects.Name, '') as userId, t.projectId, t.taskTitle, t.savedOn as savedOn,t.TaskClassName " +
                        "from tblTask t left outer join tblObjects on tblobjects.k_id = t.userid where t.taskId = @taskId";

                    // The Guid is sent in its string form.
                    VxDbParameter[] dbParams = { new VxDbParameter(VxDbType.Sql, "@taskId", taskId.ToString()) };

                    VxDbClient dbClient = TaskServerConfig.GetDBClient();
                    taskInfoResultSet = dbClient.ExecuteQuery(sql, dbParams);
                    if (taskInfoResultSet.Tables[0].Rows.Count > 0)
                        return GetTaskInfo(taskInfoResultSet.Tables[0].Rows[0]);
                }
                catch (Exception ex)
                {
                    VxLogger.Instance.LogError("Error get Schedulled Task Infos applicationid/projectid  : ", ex);
                }
            }
            return new TaskInfo();
        }

        /// <summary>
        /// Returns true when at least one saved task has this exact title. It is used as an
        /// existence check, so no row is converted.
        /// </summary>
        public static bool RetrieveTaskByName(string _taskName)
        {
            lock (lckRetrieveTasks)
            {
                DataSet taskInfoResultSet = null;

                try
                {
                    string sql = "select t.taskId, t.machineId, t.applicationId, t.userId, t.projectId, t.taskTitle, t.taskBodyXML, t.savedOn, t.TaskClassName " +
                        " from tblTask t where t.taskTitle = @taskTitle";

                    VxDbParameter[] dbParams = { new VxDbParameter(VxDbType.Sql, "@taskTitle", _taskName) };

                    VxDbClient dbClient = TaskServerConfig.GetDBClient();
                    taskInfoResultSet = dbClient.ExecuteQuery(sql, dbParams);
                }
                catch (Exception ex)
                {
                    VxLogger.Instance.LogError("Error get Schedulled Task Infos applicationid/projectid  : ", ex);
                }
                return taskInfoResultSet.Tables[0].Rows.Count > 0;
            }
        }

        /// <summary>
        /// Matches project, application, class name and title together. The project and application
        /// come from the passport. Reads use NOLOCK and no lock object is taken. Unlike the other
        /// RetrieveTask overloads, this one returns null when nothing matches or the query fails.
        /// </summary>
        public static TaskInfo RetrieveTask(ITaskPassport passport, string taskName, string taskClassName)
        {
            DataSet taskInfoResultSet = null;
            try
            {
                string sql = @"SELECT t.taskId, t.applicationId, IsNull(tblObjects.Name, '') as userId, t.projectId, t.taskTitle, t.TaskClassName, t.savedOn, t.taskBodyXML
                                FROM tblTask t WITH(NOLOCK)
                                LEFT OUTER JOIN tblObjects WITH(NOLOCK) ON tblobjects.k_id = t.userid
                                    WHERE t.projectId = @projectId
                                AND t.applicationId = @applicationId 
                                AND t.taskClassName = @taskClassName 
                                AND t.taskTitle = @taskTitle";

                VxDbParameter[] dbParams = new VxDbParameter[]
                {
                    new VxDbParameter(VxDbType.Sql, "@projectId", passport.ProjectId) ,
                    new VxDbParameter(VxDbType.Sql, "@applicationId", passport.ApplicationId) ,
                    new VxDbParameter(VxDbType.Sql, "@taskClassName", taskClassName) ,
                    new VxDbParameter(VxDbType.Sql, "@taskTitle", taskName)
                };

                VxDbClient dbClient = TaskServerConfig.GetDBClient();
                taskInfoResultSet = dbClient.ExecuteQuery(sql, dbParams);

                if (taskInfoResultSet != null && taskInfoResultSet.Tables[0].Rows.Count > 0)
                    return GetTaskInfo(taskInfoResultSet.Tables[0].Rows[0]);
            }
            catch (Exception ex)
            {
                VxLogger.Instance.LogError("Error get Schedulled Task Infos applicationid/projectid  : ", ex);
            }
            return null;
        }

        /// <summary>
        /// Builds the "projects" (k_Id, name) and "applications" (applicationId) tables before
        /// querying. If the queries fail, the caller still gets both tables, empty, at indexes 0
        /// and 1 in the order they are added.
        /// </summary>
        public static DataSet GetUIListsData(string _userId)
        {
            lock (lckGetUIListsData)
            {
                DataSet dSet = new DataSet();
                DataTable projectsTable = new DataTable("projects");
                projectsTable.Columns.Add("k_Id");
                projectsTable.Columns.Add("name");

                DataTable applicationsTable = new DataTable("applications");
                applicationsTable.Columns.Add("applicationId");

                dSet.Tables.Add(projectsTable);
                dSet.Tables.Add(applicationsTable);

                try
                {
                    // Grouping with HAVING on userId gives each project, sorted by name, in which
                    // this user has saved at least one task. The second query gives the distinct
                    // application ids for the same user.
                    string sqlQueryProjects = @" select o.k_Id, o.name from tblObjects o inner join tblTask t on t.projectId = o.k_Id group by o.k_Id, o.name, t.userId having t.userId = @userId order by o.name ASC";
                    string sqlQueryApplcations = "select t.applicationId from tblTask t group by t.applicationId, t.userId having t.userId = @userId order by t.applicationId ASC";

                    VxDbClient dbClient = TaskServerConfig.GetDBClient();

                    VxDbParameter[] dbParams = { new VxDbParameter(VxDbType.Sql, "@userId", _userId) };

                    // Each query fills its own table, matched by index to the table order set
                    // above.
                    dbClient.ExecuteQuery(sqlQueryProjects, dSet, dbParams, dSet.Tables[0], false, new string[0]);
                    dbClient.ExecuteQuery(sqlQueryApplcations, dSet, dbParams, dSet.Tables[1], false, new string[0]);
                }
                catch (Exception ex)
                {
                    // Failures are written with LogMessage rather than LogError.
                    VxLogger.Instance.LogMessage("Error get UI Lists Data  for user : " + _userId, ex);
                }
                return dSet;
            }
        }

        /// <summary>
        /// The first call prefixes " WHERE " and later calls prefix " AND ", so the caller can add
        /// filters in any order. The string must start empty.
        /// </summary>
        private static void makeWhereClose(ref string _whereClose, string _addString)
        {
            if (_whereClose.Equals(string.Empty))
            {
                _whereClose = string.Format("{0} {1}", " WHERE ", _addString);
            }
            else
            {
                _whereClose = _whereClose + string.Format("{0} {1}", " AND ", _addString);
            }
        }

        /// <summary>
        /// A null row gives a default TaskInfo. Columns are read by name with Field&lt;T&gt;, so a
        /// NULL taskId or savedOn makes Field throw an InvalidCastException, which the calling
        /// method's catch logs. The empty string and int.MinValue fill constructor arguments that
        /// are not read from the row.
        /// </summary>
        private static TaskInfo GetTaskInfo(DataRow dataRow)
        {
            TaskInfo taskInfo = new TaskInfo();
            if (dataRow != null)
            {
                taskInfo = new TaskInfo(dataRow.Field<Guid>("taskId"),
                                        dataRow.Field<string>("taskTitle"),
                                        dataRow.Field<string>("projectId"),
                                        dataRow.Field<string>("applicationId"),
                                        string.Empty,
                                        int.MinValue,
                                        dataRow.Field<string>("userId"),
                                        dataRow.Field<DateTime>("savedOn"),
                                        dataRow.Field<string>("taskBodyXML"));
            }
            return taskInfo;
        }
    }
}
