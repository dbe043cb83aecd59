/*
 * Hosts tasks for remote callers: a threaded task is registered with TaskLogger and wrapped in a
 * ThreadedTaskRunner, kept in the runners table by task id until the runner calls RemoveTask,
 * while a non-threaded task runs on the caller's thread and its outcome is logged. Lookups, stops
 * and counts read the runners table under its SyncRoot lock, or a snapshot of it. Saved tasks are
 * binary-serialized into tblTask with their configuration XML and read back by LoadTask, which
 * marks the loaded copy with the saved id as its reference; schedules are read through
 * tblTaskSchedules.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;

using Torrira.Common.DataAccessLayer;
using Torrira.Common.Logging;
using Torrira.Task.BaseLib;

namespace Torrira.Task.ServerSrv
{
    /// <summary>
    /// The remote task manager that TaskServerEngine registers as the "TaskManager" singleton. It
    /// runs submitted tasks on ThreadedTaskRunner threads, logs them through TaskLogger and keeps
    /// saved tasks in tblTask (the config XML in taskBodyXML, the task object in taskBody).
    /// </summary>
    public class TaskManager : MarshalByRefObject, ITaskManager
    {
        /// <summary>
        /// Set by every constructor call, so it holds the most recently created instance.
        /// </summary>
        private static TaskManager instance;
        /// <summary>
        /// Running ThreadedTaskRunners keyed by task Guid; every access goes through
        /// runners.SyncRoot.
        /// </summary>
        private readonly Hashtable runners = new Hashtable();
        /// <summary>
        /// Counts every task started, threaded or not, since the instance was created; it is never
        /// reduced when tasks end.
        /// </summary>
        private int executedTaskCount;

        public TaskManager()
        {
            instance = this;
        }

        /// <summary>The instance remoting created, or null before the first call reached it.</summary>
        public static TaskManager Instance
        {
            get { return instance; }
        }

        /// <summary>The singleton lives as long as the server, not for a lease.</summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        #region Running tasks
        public string ExecuteThreadedTask(ITaskPassport _passport, ITask _task)
        {
            // Both calls take the task by ref, so the id read afterwards and used as the table key
            // is that of the task object they leave in _task.
            TaskLogger.RegisterTaskInTheExecutionFlow(_passport, ref _task);
            // Without the log database the task still needs an id of its own.
            TaskLogger.RegisterTaskInTheSystem(ref _task);
            lock (runners.SyncRoot)
            {
                // The runner starts its thread at once; RemoveTask waits on this lock, so a task
                // that ends at once is still removed after it was added.
                runners[_task.Id] = new ThreadedTaskRunner(_passport, _task, this);
                executedTaskCount++;
            }
            // The returned string is the task's Guid, which GetTaskInfo and StopTask parse back.
            return _task.Id.ToString();
        }

        /// <summary>
        /// The schedule is kept by the Windows Task Scheduler, which calls again at the next run;
        /// here the task runs as any threaded task.
        /// </summary>
        public string ExecuteThreadedTaskReregisterSchedule(ITaskPassport _passport, ITask _task, Guid _scheduleId, TimeZoneInfo _windowsTaskSchedulerTz)
        {
            VxLogger.Instance.LogMessage("--- Running scheduled task " + _task.Name + " for schedule " + _scheduleId);
            return ExecuteThreadedTask(_passport, _task);
        }

        public object ExecuteNonThreadedTask(ITaskPassport _passport, ITask _task)
        {
            TaskLogger.RegisterTaskInTheExecutionFlow(_passport, ref _task);
            TaskLogger.RegisterTaskInTheSystem(ref _task);
            executedTaskCount++;
            try
            {
                // The task's result goes back to the caller; on failure the task's log row is
                // updated with the message and the exception rethrown.
                object result = _task.Start();
                TaskLogger.UpdateTaskLog(_task, string.Empty);
                return result;
            }
            catch (Exception ex)
            {
                TaskLogger.UpdateTaskLog(_task.Id, false, false, ex.Message);
                throw;
            }
        }

        public int ExecutedTaskCount
        {
            get { return executedTaskCount; }
        }

        /// <summary>
        /// Only threaded tasks are counted, those whose runners have not yet removed themselves.
        /// </summary>
        public int ActiveTaskCount()
        {
            lock (runners.SyncRoot)
            {
                return runners.Count;
            }
        }

        /// <summary>Called by a runner when its task has ended.</summary>
        internal void RemoveTask(Guid _taskId)
        {
            lock (runners.SyncRoot)
            {
                runners.Remove(_taskId);
            }
        }

        /// <summary>
        /// Copies the values under the lock, so callers can enumerate and stop runners without
        /// holding it while runners remove themselves.
        /// </summary>
        private ThreadedTaskRunner[] Runners()
        {
            lock (runners.SyncRoot)
            {
                ThreadedTaskRunner[] list = new ThreadedTaskRunner[runners.Count];
                runners.Values.CopyTo(list, 0);
                return list;
            }
        }

        public TaskInfo[] GetActiveTasksInfo(string _projectId)
        {
            ArrayList infos = new ArrayList();
            foreach (ThreadedTaskRunner runner in Runners())
            {
                // A null project id matches every runner.
                if (_projectId == null || runner.Passport.ProjectId == _projectId)
                    infos.Add(runner.TaskInfo);
            }
            return (TaskInfo[])infos.ToArray(typeof(TaskInfo));
        }

        public TaskInfo[] GetActiveTasksInfo()
        {
            return GetActiveTasksInfo(null);
        }

        public TaskInfo GetTaskInfo(string _taskId)
        {
            ThreadedTaskRunner runner;
            lock (runners.SyncRoot)
            {
                // new Guid throws on a string that is not a Guid; an unknown id gives null from
                // the Hashtable and so a null result.
                runner = (ThreadedTaskRunner)runners[new Guid(_taskId)];
            }
            return runner == null ? null : runner.TaskInfo;
        }

        private ThreadedTaskRunner FindByReferenceId(Guid _referenceTaskId)
        {
            foreach (ThreadedTaskRunner runner in Runners())
            {
                // First runner whose ReferenceTaskId matches; LoadTask sets that to the saved
                // task's id, so this finds running copies of a saved task.
                if (runner.TaskInfo.ReferenceTaskId == _referenceTaskId)
                    return runner;
            }
            return null;
        }

        /// <summary>The running task of a saved task, else its last run from the task log.</summary>
        public TaskInfo GetTaskInfoByReferenceId(Guid referenceTaskId, int timeZone)
        {
            ThreadedTaskRunner runner = FindByReferenceId(referenceTaskId);
            if (runner != null)
                return runner.TaskInfo;

            // Otherwise the first row of the log query, run with true, is used; a missing dataset,
            // table or row gives null.
            DataSet log = TaskLogger.GetTaskLogDataSetByReferenceId(referenceTaskId, timeZone, true);
            if (log == null || log.Tables.Count == 0 || log.Tables[0].Rows.Count == 0)
                return null;

            DataRow row = log.Tables[0].Rows[0];
            // Convert.ToString turns DBNull into an empty string, but a null createdOn or taskId
            // throws while converting or casting.
            return new TaskInfo(referenceTaskId, Convert.ToString(row["projectId"]), Convert.ToString(row["applicationId"]),
                Convert.ToString(row["machineId"]), Convert.ToString(row["userId"]), Convert.ToDateTime(row["createdOn"]),
                Convert.ToString(row["taskResult"]), (Guid)row["taskId"]);
        }

        public DataSet GetTaskHistoryByReferenceId(Guid referenceTaskId, int timeZone)
        {
            return TaskLogger.GetTaskLogDataSetByReferenceId(referenceTaskId, timeZone, false);
        }

        public void StopTask(string taskID)
        {
            ThreadedTaskRunner runner;
            lock (runners.SyncRoot)
            {
                runner = (ThreadedTaskRunner)runners[new Guid(taskID)];
            }
            // Stopping an id that is not running does nothing.
            if (runner != null)
                runner.Stop();
        }

        public void StopTaskByReferenceId(string referenceTaskId, int timeZone)
        {
            ThreadedTaskRunner runner = FindByReferenceId(new Guid(referenceTaskId));
            if (runner != null)
                runner.Stop();
        }

        public void StopTaskManager()
        {
            // Stops every runner in a snapshot; runners removing themselves meanwhile do not
            // disturb the loop.
            foreach (ThreadedTaskRunner runner in Runners())
                runner.Stop();
        }
        #endregion

        #region Server information
        public string GetTaskServerDatabase()
        {
            // The connection string from TaskServerConfig goes to the remote caller as it is.
            return TaskServerConfig.DbConnectionString;
        }

        public string GetTaskServerExecutingPath()
        {
            // The directory of the assembly holding this class, not the process's working
            // directory.
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }
        #endregion

        #region Saved tasks
        public string SaveTask(ITaskPassport _passport, ITask _task)
        {
            // Stores the task's own ConfigXML and always takes a new id.
            return SaveTask(Guid.Empty, _passport, _task, _task.ConfigXML);
        }

        public string SaveTask(ITaskPassport passport, ITask task, string configurationDtoXml)
        {
            return SaveTask(Guid.Empty, passport, task, configurationDtoXml);
        }

        /// <summary>An empty id saves a new task; any other id replaces that saved task.</summary>
        public string SaveTask(Guid taskId, ITaskPassport passport, ITask task, string configurationDtoXml)
        {
            // Saving with Guid.Empty makes a new Guid each time, so saving the same task twice
            // that way gives two rows.
            if (taskId == Guid.Empty)
                taskId = Guid.NewGuid();
            // The id is set before serializing, so the stored body carries the same id as its row.
            task.Id = taskId;

            byte[] body;
            using (MemoryStream stream = new MemoryStream())
            {
                // BinaryFormatter needs the task's runtime type to be serializable; taskClassName
                // records that type's full name beside the body.
                new BinaryFormatter().Serialize(stream, task);
                body = stream.ToArray();
            }

            // Null passport fields and task name are stored as empty strings, a null XML as
            // DBNull.
            VxDbParameter[] sqlParams = {
                new VxDbParameter(VxDbType.Sql, "@taskId", taskId),
                new VxDbParameter(VxDbType.Sql, "@machineId", passport.MachineId ?? string.Empty),
                new VxDbParameter(VxDbType.Sql, "@applicationId", passport.ApplicationId ?? string.Empty),
                new VxDbParameter(VxDbType.Sql, "@userId", passport.UserId ?? string.Empty),
                new VxDbParameter(VxDbType.Sql, "@projectId", passport.ProjectId ?? string.Empty),
                new VxDbParameter(VxDbType.Sql, "@taskTitle", task.Name ?? string.Empty),
                new VxDbParameter(VxDbType.Sql, "@taskClassName", task.GetType().FullName),
                new VxDbParameter(VxDbType.Sql, "@savedOn", DateTime.UtcNow),
                new VxDbParameter(VxDbType.Sql, "@taskBodyXML", (object)configurationDtoXml ?? DBNull.Value),
                new VxDbParameter(VxDbType.Sql, "@taskBody", body)
            };
            using (VxDbClient dbClient = TaskServerConfig.GetDBClient())
            {
                // Delete then insert in one command, so saving an existing id replaces its row and
                // a new id just adds one.
                dbClient.ExecuteNonQuery(
                    @"DELETE FROM tblTask WHERE taskId = @taskId;
                      INSERT INTO tblTask (taskId, machineId, applicationId, userId, projectId, taskTitle, taskClassName, savedOn, taskBodyXML, taskBody)
                      VALUES (@taskId, @machineId, @applicationId, @userId, @projectId, @taskTitle, @taskClassName, @savedOn, @taskBodyXML, @taskBody)", sqlParams);
            }
            return taskId.ToString();
        }

        public string SaveTaskConfigXML(Guid taskId, string configurationDtoXml)
        {
            VxDbParameter[] sqlParams = {
                new VxDbParameter(VxDbType.Sql, "@taskId", taskId),
                new VxDbParameter(VxDbType.Sql, "@taskBodyXML", (object)configurationDtoXml ?? DBNull.Value)
            };
            using (VxDbClient dbClient = TaskServerConfig.GetDBClient())
            {
                // Only the XML column changes; an unknown id updates no row and the id is still
                // returned.
                dbClient.ExecuteNonQuery("UPDATE tblTask SET taskBodyXML = @taskBodyXML WHERE taskId = @taskId", sqlParams);
            }
            return taskId.ToString();
        }

        public string SaveTaskConfig(ITask _task, string configurationDtoXml)
        {
            // Updates the row of the task's current Id, which for a task from LoadTask is the
            // saved id.
            return SaveTaskConfigXML(_task.Id, configurationDtoXml);
        }

        public TaskInfo[] GetSavedTasks(string _localTimeZone, string _className)
        {
            return SavedTaskManager.RetrieveTasks(null, _localTimeZone, _className);
        }

        public TaskInfo[] GetSavedTasks(int _projectId, string _localTimeZone, string _className)
        {
            return SavedTaskManager.RetrieveTasks(_projectId, _localTimeZone, _className);
        }

        private DataRow LoadSavedTaskRow(string _taskId)
        {
            // new Guid throws on a malformed id before the database is queried.
            VxDbParameter[] sqlParams = { new VxDbParameter(VxDbType.Sql, "@taskId", new Guid(_taskId)) };
            using (VxDbClient dbClient = TaskServerConfig.GetDBClient())
            {
                DataSet ds = dbClient.ExecuteQuery("SELECT userId, projectId, taskBodyXML, taskBody FROM tblTask WHERE taskId = @taskId", sqlParams);
                // Only the first matching row is used; no row gives null.
                return ds.Tables[0].Rows.Count == 0 ? null : ds.Tables[0].Rows[0];
            }
        }

        public ITask LoadTask(string _taskId)
        {
            DataRow row = LoadSavedTaskRow(_taskId);
            // An unknown id or a row without a body gives null.
            if (row == null || row["taskBody"] == DBNull.Value)
                return null;
            using (MemoryStream stream = new MemoryStream((byte[])row["taskBody"]))
            {
                BinaryFormatter formatter = new BinaryFormatter();
                ITask task = (ITask)formatter.Deserialize(stream);
                // The loaded copy keeps the saved id as ReferenceTaskId, which is what
                // GetTaskInfoByReferenceId and StopTaskByReferenceId match running tasks on.
                task.ReferenceTaskId = task.Id;
                // The XML is taken from the row, not the serialized body, so changes made through
                // SaveTaskConfigXML show up on load.
                task.ConfigXML = row["taskBodyXML"] as string;
                return task;
            }
        }

        public string LoadTaskXml(string taskId)
        {
            DataRow row = LoadSavedTaskRow(taskId);
            // An unknown id or a null XML both give an empty string.
            return row == null ? string.Empty : row["taskBodyXML"] as string ?? string.Empty;
        }

        public ITaskPassport LoadTaskPassport(string _taskId)
        {
            DataRow row = LoadSavedTaskRow(_taskId);
            // Only user and project ids are read back; the machine and application ids SaveTask
            // stored are not used here.
            return row == null ? null : new TaskPassport(Convert.ToString(row["userId"]), Convert.ToString(row["projectId"]));
        }

        public bool RetrieveTaskByName(string _taskName)
        {
            return SavedTaskManager.RetrieveTaskByName(_taskName);
        }

        public TaskInfo RetrieveTask(string taskName, string _localTimeZone)
        {
            return SavedTaskManager.RetrieveTask(taskName, _localTimeZone);
        }

        public TaskInfo RetrieveTask(Guid taskId, string localTimeZone)
        {
            return SavedTaskManager.RetrieveTask(taskId, localTimeZone);
        }

        public TaskInfo RetrieveTask(ITaskPassport passport, string taskName, string taskClassName)
        {
            return SavedTaskManager.RetrieveTask(passport, taskName, taskClassName);
        }

        public bool IsTaskScheduled(string _taskId)
        {
            // A task counts as scheduled when at least one schedule is linked to it in
            // tblTaskSchedules.
            return TaskScheduleInfo(_taskId, "0").Rows.Count > 0;
        }

        /// <summary>The schedules linked to a saved task in tblTaskSchedules.</summary>
        public DataTable TaskScheduleInfo(string taskId, string localTimeZone)
        {
            VxDbParameter[] sqlParams = { new VxDbParameter(VxDbType.Sql, "@taskId", new Guid(taskId)) };
            using (VxDbClient dbClient = TaskServerConfig.GetDBClient())
            {
                // Returns every tblSchedule column of each linked schedule; a task with none gives
                // an empty table.
                return dbClient.ExecuteQuery("SELECT s.* FROM tblSchedule s INNER JOIN tblTaskSchedules ts ON ts.scheduleId = s.scheduleId WHERE ts.taskId = @taskId", sqlParams).Tables[0];
            }
        }

        public void DeleteTask(string _taskId)
        {
            SavedTaskManager.DeleteTask(_taskId);
        }
        #endregion
    }
}
