/*
 * Claims due work from queue tables in the central database and reads or updates task data held in
 * per-client databases. GetReadyToExecuteTasks and GetPendingSystemTasks each open a transaction,
 * take an exclusive SQL Server application lock, select due rows, change their status and save
 * before committing. Callers that use the same lock name therefore cannot claim the same rows
 * twice. The tracking-task methods create, read, update and delete queue rows keyed by client id,
 * task id and task application, and status changes write a change-log entry for email invitation,
 * export and import tasks. The class has no fields, and each method gets its own connection or
 * unit of work from DataContext.Config.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Objects;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Threading;
using Evsano.API.DTO.Tasks;
using Evsano.API.Enums;
using Evsano.API.Services;
using Evsano.Framework.DataAccessLayer;
using Evsano.Framework.Security;
using Evsano.Model;
using Evsano.Model.EvsanoDatabase;
using Evsano.Model.Client;
using Torrira.Diagnostic;
using ClientDatabase = Evsano.Model.ClientDatabase;

namespace Evsano.Data.Facades
{
    public class SystemTaskFacade
    {
        /// <summary>
        /// Protected, so instances come only from Create or from subclasses.
        /// </summary>
        protected SystemTaskFacade()
        { 
        }

        internal static SystemTaskFacade Create()
        {
            return new SystemTaskFacade();
        }

        /// <summary>
        /// Gets the pending tasks.
        /// </summary>
        public IEnumerable<Task> GetReadyToExecuteTasks(ServiceTaskType taskType, int? maxFetch = default(int?))
        {
            // Starts as an empty sequence, so every exit returns a usable result and never null:
            // nothing due, lock not granted, or a failure caught below.
            var toExecuteList = Enumerable.Empty<Task>();
            int serializeResult = -1;
            Logger.Trace("GetReadyToExecuteTasks: Enter");
            using (var connection = DataContext.Config.CreateNewConnection(DataContext.Config.EvsanoDBConnectionString))
            {
                connection.Open();
                using (SqlTransaction transaction = connection.BeginTransaction())
                {
                    try
                    {
                        // Only the main queue uses "Evsano_Tasks". The email queue and the CAT
                        // queue both use "Evsano_Emails", so those two serialize against each
                        // other but not against main-queue callers.
                        string lockResource = taskType == ServiceTaskType.MainQueueTaskType ? "Evsano_Tasks" : "Evsano_Emails";
                        // sp_getapplock with its default lock owner ties the lock to this
                        // transaction. It is held until Commit or Rollback, so the whole
                        // select-and-mark sequence below runs while other requests for the same
                        // resource wait. The scalar result is 0 or 1 when the lock is granted and
                        // negative when it is not.
                        using (var cmd = new SqlCommand($"DECLARE @lockResult INT;" +
                                $" EXEC @lockResult = sp_getapplock @Resource='{lockResource}', @LockMode='Exclusive';" +
                                " SELECT @lockResult", connection, transaction))
                        {
                            serializeResult = (int)cmd.ExecuteScalar();
                        }
                        
                        //only if sp_getapplock() >= 0, the server acquired the lock, otherwise exception
                        if (serializeResult >= 0)
                        {
                            var unitOfWork = DataContext.Config.GetEvsanoEntities();
                            // The heartbeat name follows the same split as the lock name: the CAT
                            // queue also records activity under the email server name.
                            string serverName = taskType == ServiceTaskType.MainQueueTaskType ? "Torrira Task Server" : "Torrira Email Server";
                            UpdateServiceMonitoring(serverName);

                            // Status and ScheduleType are stored as enum names, so the filter
                            // compares strings. The names are computed outside the query so that
                            // only plain string values reach the LINQ to Entities translation.
                            var pendingState = TaskStatus.Pending.ToString();
                            var executeNow = ScheduleType.ExecuteNow.ToString();

                            // A row is due when it is pending and either runs immediately or its
                            // UTC schedule time has already passed. The email queue gets only
                            // email invitations, the CAT queue only CAT tasks, and the main queue
                            // every other application. ToArray runs the query once, so the count,
                            // the trim and the update loop all work on the same rows.
                            toExecuteList = unitOfWork.Tasks.Where(x =>
                            x.Status == pendingState &&
                            ((taskType == ServiceTaskType.EmailQueueTaskType && x.TaskApplication == (byte)TaskApplication.EmailInvitationTask) ||
                            (taskType == ServiceTaskType.Torrira40CATQueueTaskType && x.TaskApplication == (byte)TaskApplication.Torrira40CATTask) ||
                            (taskType == ServiceTaskType.MainQueueTaskType && x.TaskApplication != (byte)TaskApplication.EmailInvitationTask && x.TaskApplication != (byte)TaskApplication.Torrira40CATTask)) &&
                            (x.ScheduleType == executeNow ||
                            (x.ScheduleDateTime.HasValue && DateTime.UtcNow > x.ScheduleDateTime.Value))).ToArray();
                            if (toExecuteList.Count() > 0)
                            {
                                // There is no ordering, so which rows survive depends on the order
                                // the database returned them in. Example: 7 due rows with maxFetch
                                // 3 queues three and leaves four pending for a later call.
                                // maxFetch 0 gives an empty list.
                                if (maxFetch.HasValue && toExecuteList.Count() > maxFetch.Value)
                                {
                                    toExecuteList = toExecuteList.Take<Task>(maxFetch.Value);
                                }
                                Logger.Trace($"GetReadyToExecuteTasks: Retrieved tasks={string.Join(", ", toExecuteList.Select<Task, string>(x => x.ClientId + " - " +x.TaskId))}");

                                // Each kept row is marked Queued before the save. Once the lock is
                                // released, the next caller's pending filter no longer matches
                                // these rows. The change log is written first because it reads
                                // t.Status as the old value.
                                foreach (var t in toExecuteList)
                                {
                                    try
                                    {
                                        //add change log that we are updating the status
                                        AddChangeLogForStatusChange(t, TaskStatus.Queued);
                                        t.Status = TaskStatus.Queued.ToString();
                                    }
                                    catch (Exception ex)
                                    {
                                        // If the change-log write throws, the row is stored as
                                        // "Failed" instead of Queued and still stays in the
                                        // returned list.
                                        t.Status = "Failed";
                                        Logger.Error(ex, "Exception thrown in AddChangeLogForStatusChange");
                                    }
                                }
                                // One save covers every status change, and it runs while the
                                // application lock is still held.
                                unitOfWork.SaveChanges();
                            }
                        }
                        transaction.Commit();//ensures lock is released, if none was acquired then commit() will fail and we rollback in finally with no reason to refresh data context
                    }
                    catch (Exception ex)
                    {
                        // Rolling back also releases the application lock, since the transaction
                        // owns it.
                        if (transaction != null)
                        {
                            transaction.Rollback();
                        }
                      
                        // Builds the "clientId - taskId" list for the error log before the result
                        // is cleared. A failed claim then hands the caller no tasks.
                        var test = string.Join(", ", toExecuteList.Select<Task, string>(x => x.ClientId + " - " + x.TaskId).ToArray());
                        toExecuteList = Enumerable.Empty<Task>();
                        Logger.Error(ex, $"Exception thrown in GetReadyToExecuteTasks. Retrieved tasks={test}");
                    }
                }
            }
            return toExecuteList;
        }

        /// <summary>
        /// Gets the pending system tasks.
        /// </summary>
        public IEnumerable<SystemTask> GetPendingSystemTasks()
        {
            // Returns at most one system task per call, or none.
            var toExecuteList = Enumerable.Empty<SystemTask>();
            int serializeResult = -1;

            using (var connection = DataContext.Config.CreateNewConnection(DataContext.Config.EvsanoDBConnectionString))
            {
                connection.Open();
                using (SqlTransaction transaction = connection.BeginTransaction())
                {
                    try
                    {
                        // A separate lock name, so claiming system tasks never waits on either
                        // task-queue lock.
                        string lockResource = "Evsano_SystemTasks";
                        using (var cmd = new SqlCommand($"DECLARE @lockResult INT;" +
                                $" EXEC @lockResult = sp_getapplock @Resource='{lockResource}', @LockMode='Exclusive';" +
                                " SELECT @lockResult", connection, transaction))
                        {
                            serializeResult = (int)cmd.ExecuteScalar();
                        }

                        //only if sp_getapplock() >= 0, the server acquired the lock, otherwise exception
                        if (serializeResult >= 0)
                        {
                            var unitOfWork = DataContext.Config.GetEvsanoEntities();

                            // Status and schedule type here are numeric codes. The value 3 written
                            // below is the value ResetRunningSystemTasks later turns back into 2.
                            byte pending = 2;
                            byte executeNow = 2;
                            // A row is due when it holds the pending code and either has the
                            // immediate schedule code or a ScheduledDate already in the past, in
                            // UTC.
                            toExecuteList = unitOfWork.SystemTasks.Where(x =>
                                x.Status == pending &&
                                (x.ScheduleType == executeNow || DateTime.UtcNow > x.ScheduledDate)).ToArray();

                            if (toExecuteList.Count() > 0)
                            {
                                // Picks one due row at random. Example: 4 due rows, so Next(0, 4)
                                // returns 0 to 3; with i = 2, Skip(2).Take(1) keeps only the third
                                // row. The other rows stay pending for later calls.
                                if (toExecuteList.Count() > 1)
                                {
                                    var rnd = new Random();
                                    int i = rnd.Next(0, toExecuteList.Count());
                                    toExecuteList = toExecuteList.Skip(i).Take(1).ToArray();
                                }
                                // Only the chosen row changes status, and it is saved while the
                                // lock is held.
                                toExecuteList.First().Status = (byte)3;
                                unitOfWork.SaveChanges();
                            }
                        }
                        transaction.Commit();//ensures lock is released, if none was acquired then commit() will fail and we rollback in finally with no reason to refresh data context
                    }
                    catch (Exception ex)
                    {
                        // The rollback has its own try, so a failure there is logged separately
                        // and the original exception is still logged below. toExecuteList is not
                        // reset on this path, so the caller receives whatever was selected before
                        // the failure.
                        try
                        {
                            if (transaction != null)
                            {
                                transaction.Rollback();
                            }
                        }
                        catch (Exception ex2)
                        {
                            Logger.Error(ex2, $"Error rollbacking lock transaction");
                        }
                        // Log entries take the form "Id + application name", with Type cast to
                        // TaskApplication.
                        var test = string.Join(", ", toExecuteList.Select(x => x.Id + " + " + (TaskApplication)x.Type).ToArray());
                        Logger.Error(ex, $"Exception thrown in GetPendingSystemTasks. Retrieved tasks={test}");
                    }
                }
            }
            return toExecuteList;
        }

        /// <summary>
        /// Gets the system task.
        /// </summary>
        public SystemTask GetSystemTask(int taskId)
        {
            // Returns null when no system task has this id.
            var unitOfWork = DataContext.Config.GetEvsanoEntities();

            return unitOfWork.SystemTasks.FirstOrDefault(x => x.Id == taskId);
        }

        /// <summary>
        /// Reschedules the system task.
        /// </summary>
        public void RescheduleSystemTask(int taskId, DateTime nextExecutionDateTime)
        {
            var unitOfWork = DataContext.Config.GetEvsanoEntities();
            // An unknown id does nothing and logs nothing.
            var task = unitOfWork.SystemTasks.FirstOrDefault(x => x.Id == taskId);
            if (task != null)
            {
                // A positive Frequence puts the row back to code 2, which GetPendingSystemTasks
                // matches, so it runs again once nextExecutionDateTime passes. Zero or less sets
                // 5, which neither the pending query nor ResetRunningSystemTasks selects.
                task.Status = task.Frequence > 0 ? (byte)2 : (byte)5;
                task.ScheduledDate = nextExecutionDateTime;
                unitOfWork.SaveChanges();

                Logger.Trace("System Task Rescheduled", taskId);
            }
        }

        public void UpdateServiceMonitoring(string serverName)
        {
            var unitOfWork = DataContext.Config.GetEvsanoEntities();

            // Writes a heartbeat row per server name: the row is inserted on first use and
            // afterwards refreshed.
            var server = unitOfWork.ServiceMonitorings.FirstOrDefault(x => x.Name == serverName);
            if (server == null)
            {
                unitOfWork.ServiceMonitorings.Add(new ServiceMonitoring
                {
                    Name = serverName,
                    LastActivity = DateTime.UtcNow
                });
                unitOfWork.SaveChanges();
            }
            else if (DateTime.UtcNow.Subtract(server.LastActivity).TotalMinutes > 5)
            {
                server.LastActivity = DateTime.UtcNow;
                unitOfWork.SaveChanges();
            }
        }

        private ClientDatabase.ChangeLogObjectType GetChangeLogObjectType(TaskApplication taskApplication)
        {
            // Any application not listed below maps to GenericTask, and
            // AddChangeLogForStatusChange writes no entry for that type.
            ClientDatabase.ChangeLogObjectType type = ClientDatabase.ChangeLogObjectType.GenericTask;
            switch (taskApplication)
            {
                case TaskApplication.EmailInvitationTask:
                type = ClientDatabase.ChangeLogObjectType.EmailInvitation;
                break;
                
                case TaskApplication.ExportTask:
                type = ClientDatabase.ChangeLogObjectType.ExportTask;
                break;
                
                case TaskApplication.ImportTask:
                type = ClientDatabase.ChangeLogObjectType.ImportTask;
                break;
            }
            return type;
        }

        private ClientDatabase.ChangeLogObjectType GetChangeLogObjectType(Task task)
        {
            return GetChangeLogObjectType((TaskApplication)task.TaskApplication);
        }
        private void AddChangeLogForStatusChange(Task task, TaskStatus newStatus)
        {
            // Replaces the current thread's principal with an authenticated identity for the
            // task's client and does not restore it. Code that runs later on the same thread sees
            // that identity.
            Thread.CurrentPrincipal = new System.Security.Principal.GenericPrincipal(new AuthenticatedIdentity(task.ClientId, 0, string.Empty, TimeZoneInfo.Local), null);
            var type = GetChangeLogObjectType(task);
            string taskName;
            int surveyId;
            // An entry is written only for email, export or import tasks whose record was actually
            // found. For any other application the lookup returns false anyway.
            var foundTask = GetGenericTaskInfo(task, out taskName, out surveyId);
            if (type != ClientDatabase.ChangeLogObjectType.GenericTask && foundTask)
            {
                // Example: an export task named "Q1" moving from Pending to Queued yields
                // "##ChangeLog_ExportTaskStatusUpdate:Q1;Pending;Queued##".
                var format = string.Concat("##ChangeLog_", type, "StatusUpdate:{0};{1};{2}##");
                DataContext.System.AppendChangeLogWithDescription(surveyId, task.ClientId, 0, ClientDatabase.ChangeLogEventType.Update, type, task.TaskId, taskName, string.Format(format, taskName, task.Status, newStatus.ToString()));
            }
        }

        /// <summary>
        /// Gets generic task info from a5 task database
        /// </summary>
        private bool GetGenericTaskInfo(Task task, out string taskName, out int surveyId)
        {
            taskName = null;
            surveyId = 0;
            // Export and import records come from the client task table, and email invitations
            // through the Distribute facade. Either way, the record's ProjectId becomes surveyId.
            // Any other application, or a missing record, returns false with a null name and 0.
            switch ((TaskApplication)task.TaskApplication)
            {
                case TaskApplication.ExportTask:
                case TaskApplication.ImportTask:
                {
                    var currentTask = GetTaskInClientDb(task.TaskId, task.ClientId);
                    if (currentTask != null)
                    {
                        taskName = currentTask.Name;
                        surveyId = currentTask.ProjectId;
                        return true;
                    }
                    break;
                }
                case TaskApplication.EmailInvitationTask:
                {
                    var currentEmailInvitation = DataContext.Current.Distribute.GetEmailInvitation(task.TaskId);
                    if (currentEmailInvitation != null)
                    {
                        taskName = currentEmailInvitation.Name;
                        surveyId = currentEmailInvitation.ProjectId;
                        return true;
                    }
                    break;
                }
            }
            return false;
        }
        
        /// <summary>
        /// Gets the specified task from client task database
        /// </summary>
        public ClientDatabase.Task GetTaskInClientDb(int taskId, int clientId)
        {
            // Reads from the database of the given client and returns null when no task has this
            // id.
            var unitOfWork = DataContext.Config.GetClientEntities(clientId);

            return unitOfWork.Tasks.FirstOrDefault(x => x.Id == taskId);
        }

        /// <summary>
        /// Gets the specified task status from a5 database. Returns TaskStatus.Unknown if not found
        /// </summary>
        public TaskStatus GetTaskStatusInClientDb(int taskId, int clientId)
        {
            try
            {
                // The stored procedure's scalar is parsed into TaskStatus by name, and Enum.Parse
                // also accepts numeric text. A null result means Unknown. Errors are logged and
                // then rethrown, so the caller still receives them.
                using (var connection =
                    DataContext.Config.CreateNewConnection(DataContext.Config.GetClientDBConnectionString(clientId,
                        AcuityDbTypes.A4S)))
                using (var cmd = new SqlCommand("VTS_sp_GetTaskStatus", connection))
                {
                    connection.Open();
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddRange(
                        new[]
                        {
                            new SqlParameter("@iTaskId", taskId)
                        });
                    var result = cmd.ExecuteScalar();
                    return result != null ? (TaskStatus)Enum.Parse(typeof(TaskStatus), result.ToString()) : TaskStatus.Unknown;
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
                throw;
            }
        }

        public void WriteTaskFile(int id, int clientId, Stream stream)
        {
            // The connection is chosen by client id. The procedure's data is first copied through
            // decompression, and raw bytes are copied when that attempt reports false. The target
            // stream is not disposed here.
            using (var connection = DataContext.Config.CreateNewConnection(clientId))
            {
                connection.Open();
                using (var cmd = new SqlCommand("VTS_sp_GetTaskFileData", connection))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("@id", id));
                    var reader = new DbStreamReader(cmd);
                    if (!reader.TryCopyToDecompress(stream))
                        reader.CopyToRaw(stream);
                }
            }
        }

        public void UpdateTaskProgress(int taskId, int clientId, double progress, string message = "")
        {
            // Updates the client-side task row. An unknown id is ignored, and the default empty
            // message overwrites any earlier message.
            var unitOfWork = DataContext.Config.GetClientEntities(clientId);
            var task = unitOfWork.Tasks.FirstOrDefault(x => x.Id == taskId);
            if (task != null)
            {
                task.Progress = progress;
                task.Message = message;
                unitOfWork.SaveChanges();
            }
        }

        /// <summary>
        /// Resets the running system tasks.
        /// </summary>
        public void ResetRunningSystemTasks()
        {
            try
            {
                // Puts rows at code 3, the code GetPendingSystemTasks writes when it claims a row,
                // back to code 2 so they can be claimed again. Rows with frequence 0 or less keep
                // code 3. Exceptions are logged and swallowed.
                Logger.Info("System Task", 0, "Resetting running system tasks");
                using (var connection = DataContext.Config.CreateNewConnection(DataContext.Config.EvsanoDBConnectionString))
                using (var cmd = new SqlCommand("UPDATE SystemTasks set status=2 where status=3 and frequence >0", connection))
                {
                    connection.Open();
                    cmd.CommandType = CommandType.Text;
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

        }

        public void ResetRunningTasks()
        {
            // Unlike ResetRunningSystemTasks, exceptions here propagate to the caller.
            using (var connection = new SqlConnection(DataContext.Config.EvsanoDBConnectionString))
            using (var cmd = new SqlCommand("[dbo].[VTS_sp_ResetRunningTasks]", connection))
            {
                connection.Open();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.ExecuteNonQuery();
            }
        }

        public Task CreateTrackingTask(int taskId, int clientId, ScheduleType scheduleType, DateTime? scheduleDate, TaskStatus taskStatus, TaskApplication taskApplication, TimeZoneInfo tzi = null)
        {
            Task taskTracking = null;

            var unitOfWork = DataContext.Config.GetEvsanoEntities();
            DateTime? scheduleUTCDate = null;
            // A null value and DateTime.MinValue both mean no schedule. A Local or Unspecified
            // kind is converted to UTC, using tzi when one is given, while a Utc value is kept as
            // it is.
            if (scheduleDate != null && scheduleDate != DateTime.MinValue)
            {
                scheduleUTCDate = scheduleDate;
                if (scheduleUTCDate.Value.Kind != DateTimeKind.Utc)
                {
                    scheduleUTCDate = tzi != null ? TimeZoneInfoHelper.DstSafeConvertTimeToUtc(scheduleDate.Value, tzi) : TimeZoneInfoHelper.DstSafeConvertTimeToUtc(scheduleDate.Value);
                }
            }
            // Status and ScheduleType are stored as enum names to match the string comparisons in
            // GetReadyToExecuteTasks. A row created as Pending with ExecuteNow is eligible on that
            // queue's next call.
            taskTracking = new Task
            {
                ClientId = clientId,
                TaskId = taskId,
                TaskApplication = (byte)taskApplication,
                Status = taskStatus.ToString(),
                ScheduleType = scheduleType.ToString(),
                ScheduleDateTime = scheduleUTCDate,
                Weight = (byte) TaskWeight.Normal
            };
            unitOfWork.Tasks.Add(taskTracking);

            unitOfWork.SaveChanges();

            return taskTracking;
        }

        public Task GetTrackingTask(int taskId, int clientId, TaskApplication taskApplication)
        {
            var unitOfWork = DataContext.Config.GetEvsanoEntities();
            // Looks the row up by client, task id and application, and returns null when none
            // matches.
            return unitOfWork.Tasks.FirstOrDefault(x => x.ClientId == clientId && x.TaskId == taskId && x.TaskApplication == (byte)taskApplication);
     
        }

        public void UpdateTrackingTask(int taskId, int clientId, TaskApplication taskApplication, TaskStatus? taskStatus = default(TaskStatus?), DateTime? scheduleDate = default(DateTime?), ScheduleType? scheduleType = default(ScheduleType?), TimeZoneInfo tzi = null)
        {
            var unitOfWork = DataContext.Config.GetEvsanoEntities();

            // A missing row only logs a warning and returns, leaving nothing to update.
            var task = GetTrackingTask(taskId, clientId, taskApplication);
            if (task == null)
            {
                Logger.Warning(taskId, null, null,
                    $"Evsano.dbo.VTS_sp_UpdateTask failed TaskApplication = {taskApplication.ToString()}. No row found.");
                return;
            }
            // Refresh with StoreWins reloads the row's values from the database, so the status
            // comparison below uses the stored value rather than a cached one.
            unitOfWork.Refresh(RefreshMode.StoreWins, task);

            if (taskStatus.HasValue)
            {
                // A change-log entry is written only on a real change. Stored Queued with new
                // Running logs one; Queued to Queued logs nothing.
                if (!string.Equals(task.Status, taskStatus.Value.ToString()))
                {
                    AddChangeLogForStatusChange(task, taskStatus.Value);
                }
                task.Status = taskStatus.Value.ToString();
            }
            
            if (scheduleType.HasValue)
            {
                task.ScheduleType = scheduleType.Value.ToString();
            }

            if (scheduleDate.HasValue)
            {
                // DateTime.MinValue clears the schedule. Any other value is stored, and converted
                // to UTC when its kind is not Utc.
                if (scheduleDate == DateTime.MinValue)
                {
                    task.ScheduleDateTime = null;
                }
                else
                {
                    task.ScheduleDateTime = scheduleDate.Value;
                    if (task.ScheduleDateTime.Value.Kind != DateTimeKind.Utc)
                    {
                        task.ScheduleDateTime = tzi != null ? TimeZoneInfoHelper.DstSafeConvertTimeToUtc(scheduleDate.Value, tzi) : TimeZoneInfoHelper.DstSafeConvertTimeToUtc(scheduleDate.Value);
                    }
                }
            }
            else
            {
                task.Status = TaskStatus.Unknown.ToString();
                task.ScheduleDateTime = null;
            }

            unitOfWork.SaveChanges();
        }

        public void DeleteTrackingTask(int taskId, int clientId, TaskApplication taskApplication)
        {
            var unitOfWork = DataContext.Config.GetEvsanoEntities();

            // Deleting a row that does not exist is a no-op.
            var task = GetTrackingTask(taskId, clientId, taskApplication); 
            if (task != null)
            {
                unitOfWork.Tasks.Remove(task);
                unitOfWork.SaveChanges();
            }
        }

        /// <summary>
        /// Select the service monitoring row whith given name from Evsano.dbo.ServiceMonitoring
        /// </summary>
        /// <param name="serviceName">The name of the service.</param>
        /// <returns>
        /// True if the service is running.
        /// </returns>
        /// <exception cref="System.Exception">The exception System.</exception>
        public bool IsServiceRunning(string serviceName)
        {
            // Calls the stored procedure and returns false for a null or DBNull result. Otherwise
            // the value is compared numerically with ServiceStatus.Running. Errors are logged and
            // rethrown.
            try
            {
                using (var connection = DataContext.Config.CreateNewConnection(DataContext.Config.EvsanoDBConnectionString))
                using (var cmd = new SqlCommand("VX_sp_GetServiceStatus", connection))
                {
                    connection.Open();
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddRange(
                        new[]
                        {
                            new SqlParameter("@nvcServiceName", serviceName)
                        });
                    var result = cmd.ExecuteScalar();
                    return result != DBNull.Value && result != null ? Convert.ToInt32(result) == (int)ServiceStatus.Running : false;
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
                throw;
            }
        }

        public int GetTaskFileCount(int taskId, int clientId)
        {
            var unitOfWork = DataContext.Config.GetClientEntities(clientId);
            // The count is computed in the database, and it is 0 when the task has no files.
            return unitOfWork.TaskFiles.Count(x => x.TaskId == taskId);
        }

        public List<TaskFileDTO> GetTaskFiles(int taskId, int clientId)
        {
            var unitOfWork = DataContext.Config.GetClientEntities(clientId);
            // The projection runs inside the query, so only these five columns are selected. A
            // task with no files yields an empty list.
            return unitOfWork.TaskFiles.Where(x => x.TaskId == taskId).Select(x => new TaskFileDTO
                                                                                       {
                                                                                           Id = x.Id,
                                                                                           TaskId = x.TaskId,
                                                                                           Name = x.Name,
                                                                                           Type = x.Type,
                                                                                           Size = x.Size
                                                                                       }).ToList();
        }
    }
}
