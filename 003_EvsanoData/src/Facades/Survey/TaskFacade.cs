/*
 * Reads and writes survey tasks, their run histories and the files those runs produce, for the
 * client database chosen by ClientId. Queries go through the UnitOfWork sets and stay unexecuted
 * until a caller or DataTableHelper enumerates them. Creates, full updates and deletes call stored
 * procedures on a new connection, inside a transaction where several writes must succeed together.
 * Creating, deleting and changing a task's status or schedule also keep a tracking record in step
 * through DataContext.SystemTask and, for validation, importation and result-extraction tasks, a
 * change-log entry. Status and schedule type are stored as enum names, so filters compare against
 * the enum's ToString. Files are GZip-compressed on write unless their type is excluded, and
 * readers fall back to the stored bytes when decompression fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using Torrira.Diagnostic;
using Torrira.Util;
using Torrira.StateManagement;

using Evsano.API.DTO;
using Evsano.API.Client.DTO;
using Evsano.API.Panel;
using Evsano.API.DTO.Tasks;
using Evsano.API.Analyze.DTO;

using Evsano.API.Enums;
using Evsano.API;

using Evsano.Model;
using Evsano.Model.Client;
using Evsano.Model.ClientDatabase;

using Evsano.Framework.Configuration;
using Evsano.Framework.DataAccessLayer;

using Evsano.Resources;

using Evsano.API.Exceptions;
using Evsano.Data.DataGrid;

namespace Evsano.Data.Facades.Survey
{
    /// <summary>
    /// ClientId, DataContext, Context and Logger come from DataContextFacade; ClientId decides
    /// which client database every new connection here points to.
    /// </summary>
    public class TaskFacade : DataContextFacade
    {
        /// <summary>
        /// Source of the Tasks, TaskHistories, TaskHistoryFiles and Users sets; entity edits made
        /// through it are only persisted when SaveChanges is called, which the entity-based update
        /// methods do once at their end.
        /// </summary>
        private Evsano.Model.Client.IUnitOfWork UnitOfWork { get; set; }

        /// <summary>
        /// The unit of work is supplied separately from the context, so the LINQ reads and
        /// SaveChanges calls use it, while the stored-procedure methods open their own connections
        /// from DataContext.Config.
        /// </summary>
        public TaskFacade(DataContext context, Evsano.Model.Client.IUnitOfWork unitOfWork)
            : base(context)
        {
            UnitOfWork = unitOfWork;
        }

        /// <summary>
        /// Builds, without running, the grid query for one survey's tasks of one application type,
        /// result extraction by default; a null ownerId lists every user's tasks, otherwise only
        /// those whose CreatedBy is that user.
        /// </summary>
        private IQueryable<ExtractionDTO> GetExtractionsQuery(int surveyId, int? ownerId, TaskApplication taskApplication = TaskApplication.ResultExtraction)
        {
            byte taskType = (byte)taskApplication;

            // Enum names are computed before the query so the expression compares plain string
            // values against the stored ScheduleType and Status text.
            var executeNow = ScheduleType.ExecuteNow.ToString();
            var scheduled = ScheduleType.Scheduled.ToString();

            // Numeric schedule codes give the grid a sortable value: ExecuteNow maps to 2,
            // Scheduled to 1, and anything else, including NotScheduled or a null column, to 0.
            // For example a task stored as "Scheduled" gets ScheduleTypeValue 1.
            int executeNowVal = 2;
            int scheduledVal = 1;
            int notScheduledVal = 0;

            var failedStatus = TaskStatus.Failed.ToString();

            var extractions =
                from task in UnitOfWork.Tasks
                where task.ProjectId == surveyId && task.TaskType == taskType && (!ownerId.HasValue || task.CreatedBy == ownerId)

                select new ExtractionDTO
                {
                    Id = task.Id,
                    Name = task.Name,
                    Status = task.Status,
                    Type = task.DataType,
                    Description = task.Description,
                    ScheduleTypeValue = task.ScheduleType == executeNow ? executeNowVal : task.ScheduleType == scheduled ? scheduledVal : notScheduledVal,
                    LastRun = task.LastExecutionDateTime,
                    NextRun = task.ScheduleDateTime,
                    Message = task.Status == failedStatus ? task.Message : null,
                    CreationDate = task.CreationDate
                };

            return extractions;
        }

        /// <summary>
        /// Runs the API filter query here and returns an array, so the database is hit inside this
        /// call rather than when the caller enumerates.
        /// </summary>
        public IEnumerable<ExtractionDTO> GetExtractionsForAPI(int surveyId, int? ownerId, TaskApplication taskType, TaskStatus? status)
        {
            var extractions = GetExtractionsQueryForAPI(surveyId, ownerId, taskType, status);

            return extractions.ToArray();
        }

        /// <summary>
        /// Rows are ordered by Id before Skip and Take so every page is cut from the same order.
        /// pageStart is a row offset, not a page number: pageStart 20 with pageLength 10 returns
        /// the 21st to 30th tasks.
        /// </summary>
        public IEnumerable<ExtractionDTO> GetExtractionsForAPI(int surveyId, int? ownerId, TaskApplication taskType, TaskStatus? status, int pageStart, int pageLength)
        {
            var extraction = GetExtractionsQueryForAPI(surveyId, ownerId, taskType, status)
                .OrderBy(x => x.Id)
                .Skip(pageStart)
                .Take(pageLength);

            return extraction.ToArray();
        }

        /// <summary>
        /// Same survey, type and owner filter as the grid query plus an optional status filter; it
        /// projects only Id, Name and Status, so the other DTO fields stay at their defaults.
        /// </summary>
        private IQueryable<ExtractionDTO> GetExtractionsQueryForAPI(int surveyId, int? ownerId, TaskApplication taskType, TaskStatus? status)
        {
            // A null status gives a null string, but the !status.HasValue branch then
            // short-circuits, so no row is compared against null.
            string statusString = status?.ToString();

            var extractions =
                from task in UnitOfWork.Tasks
                where task.ProjectId == surveyId && task.TaskType == (byte)taskType && (!ownerId.HasValue || task.CreatedBy == ownerId) && (!status.HasValue || task.Status == statusString)

                select new ExtractionDTO
                {
                    Id = task.Id,
                    Name = task.Name,
                    Status = task.Status
                };

            return extractions;
        }

        /// <summary>
        /// Hands the unexecuted grid query and tableParams to DataTableHelper, which runs it and
        /// builds the grid result.
        /// </summary>
        public DataTableResultDTO GetExtractions(DataTableParamsDTO tableParams, int surveyId, int? ownerId, TaskApplication taskType)
        {
            var extractions = GetExtractionsQuery(surveyId, ownerId, taskType);
            var result = DataTableHelper.GetDataTableResult(tableParams, extractions, false, "Id", true);

            return result;
        }

        /// <summary>
        /// Lists one task's runs, newest ExecutionDateTime first, for a grid, then translates
        /// failure messages into the requested language after the rows have been loaded.
        /// </summary>
        public DataTableResultDTO GetTaskHistory(DataTableParamsDTO tableParams, int taskId, string language)
        {
            var failedStatus = TaskStatus.Failed.ToString();
            var taskHistory = from task in UnitOfWork.TaskHistories
                              where task.TaskId == taskId
                              orderby task.ExecutionDateTime descending
                              select new TaskHistoryDTO
                              {
                                  Id = task.Id,
                                  FileName = task.Filename,
                                  CaseCount = task.CaseCount,
                                  Status = task.Status,
                                  ExecutionTime = task.ExecutionDateTime,
                                  Message = task.Message,
                              };
            var result = DataTableHelper.GetDataTableResult(tableParams, taskHistory, false, "Id", true);

            // result.Data holds projected DTOs, not tracked entities, so changing Message alters
            // only the returned rows and never the stored history.
            foreach (var item in result.Data as IEnumerable<TaskHistoryDTO>)
            {
                if (!string.IsNullOrEmpty(item.Message))
                {
                    // Only failed runs have their message passed to ResourceManager.Translate with
                    // the language; messages of other statuses are returned as stored.
                    item.Message = item.StatusEnum == TaskStatus.Failed ? Torrira.StateManagement.ApplicationInformation.ResourceManager.Translate(item.Message, language) : item.Message;
                }
            }
            return result;
        }

        /// <summary>
        /// True when no other task of the same application type in the survey has this name,
        /// ignoring case. Pass the edited task's id as currentTaskId so a rename is not compared
        /// with the task itself; with the default 0, only a task whose Id is 0 would be skipped.
        /// </summary>
        public bool IsTaskNameUnique(string name, int surveyId, TaskApplication taskApplication, int currentTaskId = 0)
        {
            byte taskType = (byte)taskApplication;

            var taskName = (
                from t in UnitOfWork.Tasks
                where t.TaskType == taskType && t.ProjectId == surveyId && t.Id != currentTaskId && name.Equals(t.Name, StringComparison.CurrentCultureIgnoreCase)
                select t.Name
            ).FirstOrDefault();

            return taskName == null;
        }

        /// <summary>
        /// Returns the task entity with this id, or null; being virtual, a subclass can replace
        /// this lookup.
        /// </summary>
        public virtual Task GetTask(int taskId)
        {
            return UnitOfWork.Tasks.FirstOrDefault(x => x.Id == taskId);
        }

        /// <summary>
        /// Returns null when the task does not exist, and also when the stored XML, deserialized
        /// through its ConfigurationType, is not a LinkSampleToSurveyTaskConfig, because of the as
        /// cast.
        /// </summary>
        public LinkSampleToSurveyTaskConfig GetLinkSampleToSurveyTaskConfig(int taskId)
        {
            LinkSampleToSurveyTaskConfig taskConfig = null;
            var task = GetTask(taskId);

            if (task == null)
            {
                return taskConfig;
            }

            taskConfig = Serializer.Deserialize(task.XMLConfiguration, task.ConfigurationType) as LinkSampleToSurveyTaskConfig;
            return taskConfig;
        }

        /// <summary>
        /// Returns the id of a task of this type in the survey, or 0 when there is none; no order
        /// is applied, so with several matches which id comes back is not fixed by this code.
        /// </summary>
        public int GetTaskId(int surveyId, TaskApplication taskApplication)
        {
            var taskId = (from task in UnitOfWork.Tasks
                          where task.ProjectId == surveyId && task.TaskType == (byte)taskApplication

                          select task.Id)
                    .FirstOrDefault();

            return taskId;
        }

        /// <summary>
        /// First Pending task of this type for the survey, or null; no order is applied among
        /// several.
        /// </summary>
        public Task GetPendingTask(int surveyId, TaskApplication taskApplication)
        {
            var pendingState = TaskStatus.Pending.ToString();

            var task = (from item in UnitOfWork.Tasks
                        where item.ProjectId == surveyId && item.TaskType == (byte)taskApplication && item.Status == pendingState

                        select item)
                    .FirstOrDefault();

            return task;
        }

        /// <summary>
        /// Null when no pending task exists, otherwise that task's id.
        /// </summary>
        public int? GetPendingTaskId(int surveyId, TaskApplication taskApplication)
        {
            var task = GetPendingTask(surveyId, taskApplication);
            return task?.Id;
        }

        /// <summary>
        /// Returns the first task of this type for the survey that is either Running or Pending, or
        /// null, so one call covers both busy states.
        /// </summary>
        public Task GetRunningOrPendingTask(int surveyId, TaskApplication taskApplication)
        {
            var runningStatus = TaskStatus.Running.ToString();
            var pendingStatus = TaskStatus.Pending.ToString();
            var task = (from item in UnitOfWork.Tasks
                        where item.ProjectId == surveyId && item.TaskType == (byte)taskApplication && (item.Status == runningStatus || item.Status == pendingStatus)

                        select item)
                    .FirstOrDefault();

            return task;
        }

        /// <summary>
        /// Same lookup as GetTask but not virtual, so the update and delete methods here keep
        /// reading through UnitOfWork even when GetTask is overridden.
        /// </summary>
        public Task GetTaskInClientDb(int taskId)
        {
            return UnitOfWork.Tasks.FirstOrDefault(x => x.Id == taskId);
        }

        /// <summary>
        /// Inserts the task through VTS_sp_CreateTask and creates its tracking record inside one
        /// transaction on a new client connection, then writes the creation change log after the
        /// commit. Returns the new id; any error rolls the transaction back and is rethrown.
        /// </summary>
        public virtual int CreateTask(int userId, int projectId, string name, string description, ScheduleType scheduleType, DateTime scheduleDate,
            TaskStatus taskStatus, string XMLConfiguration, string configurationType, TaskApplication taskApplication, string dataSourceFormat = null, string filePath = null, TimeZoneInfo tzi=null)
        {
            // Stays 0 if the procedure returns null or DBNull, and that 0 is still passed to
            // CreateTrackingTask and to the change log.
            var taskId = 0;
            Logger.Trace();
            using (var connection = DataContext.Config.CreateNewConnection(ClientId))
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                {
                    try
                    {
                        using (var command = new SqlCommand("VTS_sp_CreateTask", connection, transaction))
                        {
                            command.CommandType = CommandType.StoredProcedure;
                            command.Parameters.Add(new SqlParameter("@iProjectId", projectId));
                            command.Parameters.Add(new SqlParameter("@nvcName", name));
                            command.Parameters.Add(new SqlParameter("@nvcDescription", description ?? string.Empty));
                            command.Parameters.Add(new SqlParameter("@nvcScheduleType", scheduleType.ToString()));
                            // DateTime.MinValue is the marker for "no schedule date" and is stored
                            // as NULL; any other date is converted to UTC before storage.
                            if (scheduleDate == DateTime.MinValue)
                            {
                                command.Parameters.Add(new SqlParameter("@dtScheduleDateTime", DBNull.Value));
                            }
                            else
                            {
                                if (tzi != null)
                                {
                                    // Just to be sure the date entered was in the right timezome (issue with browser where 29march might be interpreted as 28march23h or 0h)
                                    command.Parameters.Add(new SqlParameter("@dtScheduleDateTime", TimeZoneInfoHelper.DstSafeConvertTimeToUtc(scheduleDate, tzi)));
                                }
                                else
                                {
                                    // scheduled date selected from the mobile app gets saved as utc date so make sure it is diaplyed in the right time
                                    command.Parameters.Add(new SqlParameter("@dtScheduleDateTime", TimeZoneInfoHelper.DstSafeConvertTimeToUtc(scheduleDate)));
                                }
                            }
                            // An empty or null data source format is stored as NULL rather than
                            // empty text; the file path below follows the same rule.
                            if (!string.IsNullOrEmpty(dataSourceFormat))
                            {
                                command.Parameters.Add(new SqlParameter("@nvcDataSourceFormat", dataSourceFormat));
                            }
                            else
                            {
                                command.Parameters.Add(new SqlParameter("@nvcDataSourceFormat", DBNull.Value));
                            }
                            command.Parameters.Add(new SqlParameter("@nvcStatus", taskStatus.ToString()));
                            command.Parameters.Add(new SqlParameter("@iCreatedBy", userId));
                            command.Parameters.Add(new SqlParameter("@nvcXMLConfiguration", XMLConfiguration));
                            command.Parameters.Add(new SqlParameter("@nvcConfigurationType", configurationType));
                            command.Parameters.Add(new SqlParameter("@nvcApplicationName", taskApplication.ToString()));
                            // The application is sent both as its name and as its byte value; the
                            // byte is the TaskType column that the LINQ queries in this class
                            // filter on.
                            command.Parameters.Add(new SqlParameter("@tiTaskType", (byte)taskApplication));

                            if (!string.IsNullOrEmpty(filePath))
                            {
                                command.Parameters.Add(new SqlParameter("@nvcFilePath", filePath));
                            }
                            else
                            {
                                command.Parameters.Add(new SqlParameter("@nvcFilePath", DBNull.Value));
                            }

                            // The procedure's single scalar result is read as the new task id.
                            var result = command.ExecuteScalar();
                            if (result != null && result != DBNull.Value)
                            {
                                taskId = Convert.ToInt32(result);
                            }
                        }

                        // The tracking record is created before Commit, so an exception there
                        // reaches the catch and rolls back the task insert as well. It receives
                        // the local scheduleDate and tzi, not the UTC value sent to the procedure.
                        DataContext.SystemTask.CreateTrackingTask(taskId, ClientId, scheduleType, scheduleDate, taskStatus, taskApplication,tzi);
                        transaction.Commit();
                    }
                    catch (Exception e)
                    {
                        transaction.Rollback();
                        // A duplicate-item error, recognised by that exact message text, is
                        // rethrown without being logged; every other error is logged first.
                        if (e.Message != "##ErrorMessage_DuplicateItem##")
                        {
                            Logger.Error(e);
                        }
                        throw;
                    }
                }
            }

            // The change log is written after the commit, outside the transaction, and only when
            // the application maps to a known change-log type.
            var changeLogObjectType = GetChangeLogObjectType(taskApplication);

            if (changeLogObjectType != ChangeLogObjectType.Unknown)
            {
                Context.ChangeLog.AppendCreationChangeLog(projectId, userId, changeLogObjectType, taskId, name);
            }

            return taskId;
        }

        /// <summary>
        /// Maps validation to LogicCheckJob, importation to ImportJob and result extraction to
        /// ExportJob; any other application gives Unknown, which callers use to skip change
        /// logging.
        /// </summary>
        private ChangeLogObjectType GetChangeLogObjectType(TaskApplication taskApplication)
        {
            var changeLogObjectType = ChangeLogObjectType.Unknown;

            if (taskApplication == TaskApplication.Validation)
            {
                changeLogObjectType = ChangeLogObjectType.LogicCheckJob;
            }
            else if (taskApplication == TaskApplication.Importation)
            {
                changeLogObjectType = ChangeLogObjectType.ImportJob;
            }
            else if (taskApplication == TaskApplication.ResultExtraction)
            {
                changeLogObjectType = ChangeLogObjectType.ExportJob;
            }

            return changeLogObjectType;
        }

        /// <summary>
        /// Applies a partial status and schedule change to the tracked entity and saves it.
        /// Omitting sendDate clears the schedule, so a caller that wants to keep one must pass the
        /// date again; omitting scheduleType resets it to NotScheduled. A concurrency rejection is
        /// logged and swallowed, and nothing is saved then.
        /// </summary>
        public void UpdateTask(int taskId, int userId, TaskApplication taskApplication, TaskStatus? taskStatus = null, DateTime? sendDate = null, string message = null, bool updateTracking=true, ScheduleType? scheduleType = null)
        {
            try
            {
                // Loaded through UnitOfWork so the property changes below are tracked and written
                // by the single SaveChanges at the end.
                var task = GetTaskInClientDb(taskId);
                if (task != null)
                {
                    // A running task may not be pushed back to Pending; this check comes before
                    // any change, so a rejected call writes no change log and saves nothing.
                    if (taskStatus.HasValue && taskStatus.Value == TaskStatus.Pending && task.Status.Equals(TaskStatus.Running.ToString()))
                    {
                        throw new OptimisticConcurrencyException(string.Format("Trying to update running task to pending taskId {0}, clientId {1}", taskId, ClientId));
                    }

                    var changeLogObjectType = GetChangeLogObjectType(taskApplication);

                    if (changeLogObjectType != ChangeLogObjectType.Unknown)
                    {
                        Context.ChangeLog.AppendUpdateChangeLog(task.ProjectId, userId, changeLogObjectType, task.Id, task.Name);
                    }

                    // Before the new status is applied, a finished old status (anything but
                    // Pending or Running) is copied to LastExecutionResult, while leaving Running
                    // stamps LastExecutionDateTime with the current UTC time. For example Running
                    // to Completed records the end time, and the next update copies "Completed"
                    // into LastExecutionResult.
                    if (task.Status != TaskStatus.Pending.ToString() && task.Status != TaskStatus.Running.ToString())
                    {
                        task.LastExecutionResult = task.Status;
                    }
                    else if (task.Status == TaskStatus.Running.ToString())
                    {
                        task.LastExecutionDateTime = DateTime.UtcNow;
                    }

                    if (taskStatus.HasValue)
                    {
                        task.Status = taskStatus.Value.ToString();
                    }
                    if (message != null)
                    {
                        task.Message = message;
                    }
                    // Without an explicit scheduleType the task becomes NotScheduled, even when a
                    // sendDate is supplied.
                    if (scheduleType.HasValue)
                    {
                        task.ScheduleType = scheduleType.Value.ToString();
                    }
                    else
                    {
                        task.ScheduleType = ScheduleType.NotScheduled.ToString();
                    }

                    // With no sendDate the schedule is cleared and a Pending status falls back to
                    // Init. Worked case: a Completed task updated with taskStatus Pending and no
                    // sendDate ends as Init, NotScheduled, with a null ScheduleDateTime.
                    if (sendDate.HasValue)
                    {
                        task.ScheduleDateTime = sendDate.Value;
                    }
                    else
                    {
                        task.ScheduleDateTime = null;
                        task.ScheduleType = ScheduleType.NotScheduled.ToString();

                        if (task.Status == TaskStatus.Pending.ToString())
                        {
                            task.Status = TaskStatus.Init.ToString();
                        }
                    }

                    // The tracking record is only touched when updateTracking is set and a status
                    // or date was supplied; a message-only update changes the client row alone.
                    // The tracking call is made before SaveChanges.
                    if (updateTracking)
                    {
                        if (taskStatus.HasValue || sendDate.HasValue)
                        {
                            DataContext.SystemTask.UpdateTrackingTask(taskId, ClientId, taskApplication, taskStatus, sendDate, scheduleType);
                        }
                    }

                    UnitOfWork.SaveChanges();
                }
            }
            catch (OptimisticConcurrencyException e)
            {
                // Only OptimisticConcurrencyException is caught here: it is logged against the
                // task id and the method returns normally, while other exceptions propagate to the
                // caller.
                Logger.Error(taskId, null, e, "Concurrency exception");
            }
        }



        /// <summary>
        /// Status-only update that always writes the status, the schedule date and the tracking
        /// record, and never changes the schedule type; the tracking call receives the task's
        /// current ScheduleTypeEnum. Concurrency rejections are logged and swallowed as in
        /// UpdateTask.
        /// </summary>
        public void UpdateTaskStatus(int taskId, int userId, TaskApplication taskApplication, TaskStatus taskStatus, DateTime? sendDate = null)
        {
            try
            {
                var task = GetTaskInClientDb(taskId);
                if (task != null)
                {
                    // Two moves to Pending are refused: from Running, and, for importation tasks,
                    // from Completed unless the task is Scheduled. So a completed scheduled import
                    // can be queued again, but a completed ExecuteNow import cannot.
                    if (taskStatus == TaskStatus.Pending)
                    {
                        if (task.Status.Equals(TaskStatus.Running.ToString()))
                        {
                            throw new OptimisticConcurrencyException(string.Format("Trying to update running task to pending taskId {0}, clientId {1}", taskId, ClientId));
                        }

                        if (task.TaskTypeEnum == TaskApplication.Importation)
                        {
                            if (task.Status.Equals(TaskStatus.Completed.ToString()))
                            {
                                if (!task.ScheduleType.Equals(ScheduleType.Scheduled.ToString()))
                                {
                                    throw new OptimisticConcurrencyException(string.Format("Trying to update an unscheduled importation completed task to pending taskId {0}, clientId {1}", taskId, ClientId));
                                }
                            }
                        }
                    }

                    var changeLogObjectType = GetChangeLogObjectType(taskApplication);

                    if (changeLogObjectType != ChangeLogObjectType.Unknown)
                    {
                        Context.ChangeLog.AppendUpdateChangeLog(task.ProjectId, userId, changeLogObjectType, task.Id, task.Name);
                    }

                    // Same bookkeeping as UpdateTask: a finished old status becomes
                    // LastExecutionResult, and leaving Running stamps LastExecutionDateTime.
                    if (task.Status != TaskStatus.Pending.ToString() && task.Status != TaskStatus.Running.ToString())
                    {
                        task.LastExecutionResult = task.Status;
                    }
                    else if (task.Status == TaskStatus.Running.ToString())
                    {
                        task.LastExecutionDateTime = DateTime.UtcNow;
                    }

                    task.Status = taskStatus.ToString();
                    // Unlike UpdateTask, a missing sendDate clears only the date: ScheduleType is
                    // kept and a Pending status is not turned into Init.
                    if (sendDate.HasValue)
                    {
                        task.ScheduleDateTime = sendDate.Value;
                    }
                    else
                    {
                        task.ScheduleDateTime = null;
                    }

                    // Tracking is updated on every call that gets this far, before SaveChanges,
                    // with no updateTracking switch.
                    DataContext.SystemTask.UpdateTrackingTask(taskId, ClientId, taskApplication, taskStatus, sendDate, task.ScheduleTypeEnum);

                    UnitOfWork.SaveChanges();
                }
            }
            catch (OptimisticConcurrencyException e)
            {
                Logger.Error(taskId, null, e, "Concurrency exception");
            }
        }

        /// <summary>
        /// Replaces the stored XML configuration of an existing task; an unknown id is ignored
        /// without error, and neither tracking nor the change log is touched.
        /// </summary>
        public void UpdateTaskConfig(int taskId, int userId, string xmlConfiguration)
        {
            var task = GetTaskInClientDb(taskId);
            if (task != null)
            {
                task.XMLConfiguration = xmlConfiguration;
                UnitOfWork.SaveChanges();
            }
        }


        /// <summary>
        /// Records a run's outcome through VTS_sp_UpdateTaskHistory on its own connection, without
        /// a transaction; a null file name is sent as empty text and a null case count as 0.
        /// </summary>
        public void UpdateTaskHistory(int taskHistoryId, TaskStatus taskStatus, string fileName = null, int? caseCount = null, string message = null)
        {
            Logger.Trace();
            using (var connection = DataContext.Config.CreateNewConnection(ClientId))
            {
                using (var command = new SqlCommand("VTS_sp_UpdateTaskHistory", connection))
                {
                    command.CommandType = CommandType.StoredProcedure;

                    command.Parameters.Add(new SqlParameter("@iTaskHistoryId", taskHistoryId));
                    command.Parameters.Add(new SqlParameter("@nvcStatus", taskStatus.ToString()));
                    command.Parameters.Add(new SqlParameter("@nvcfile", fileName ?? string.Empty));
                    command.Parameters.Add(new SqlParameter("@iCaseCount", caseCount ?? 0));
                    command.Parameters.Add(new SqlParameter("@nvcMessage", message));

                    connection.Open();
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Rewrites every editable field of a task through VTS_sp_UpdateTask in a transaction,
        /// then, after the commit, writes the update change log and updates the tracking record.
        /// Unlike CreateTask, the tracking update runs after the commit rather than inside the try
        /// block.
        /// </summary>
        public void UpdateTask(int userId, int projectId, int taskId, string name, string description, ScheduleType scheduleType, DateTime? scheduleDate,
            TaskStatus taskStatus, string XMLConfiguration, string configurationType, TaskApplication taskApplication, string dataSourceFormat = null, string filePath=null, TimeZoneInfo tzi = null)
        {
            Logger.Trace();
            using (var connection = DataContext.Config.CreateNewConnection(ClientId))
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                {
                    try
                    {
                        using (var command = new SqlCommand("VTS_sp_UpdateTask", connection, transaction))
                        {
                            command.CommandType = CommandType.StoredProcedure;
                            command.Parameters.Add(new SqlParameter("@iProjectId", projectId));
                            command.Parameters.Add(new SqlParameter("@iTaskId", taskId));
                            command.Parameters.Add(new SqlParameter("@nvcName", name));
                            command.Parameters.Add(new SqlParameter("@nvcDescription", description ?? string.Empty));
                            command.Parameters.Add(new SqlParameter("@nvcScheduleType", scheduleType.ToString()));
                            // A null date or DateTime.MinValue is stored as NULL. A date of Kind
                            // Utc is sent unchanged; any other date is converted with
                            // DstSafeConvertTimeToUtc, using tzi when one is given. For example an
                            // Unspecified date with a tzi goes through
                            // DstSafeConvertTimeToUtc(date, tzi).
                            if (scheduleDate == DateTime.MinValue || !scheduleDate.HasValue)
                            {
                                command.Parameters.Add(new SqlParameter("@dtScheduleDateTime", DBNull.Value));
                            }
                            else
                            {
                                if (tzi != null && scheduleDate.HasValue && scheduleDate.Value.Kind != DateTimeKind.Utc)
                                {
                                    command.Parameters.Add(new SqlParameter("@dtScheduleDateTime", TimeZoneInfoHelper.DstSafeConvertTimeToUtc(scheduleDate.Value,tzi)));
                                }
                                else if (scheduleDate.HasValue && scheduleDate.Value.Kind != DateTimeKind.Utc)
                                {
                                    command.Parameters.Add(new SqlParameter("@dtScheduleDateTime", TimeZoneInfoHelper.DstSafeConvertTimeToUtc(scheduleDate.Value)));
                                }
                                else
                                {
                                    command.Parameters.Add(new SqlParameter("@dtScheduleDateTime", scheduleDate));
                                }
                            }
                            if (!string.IsNullOrEmpty(dataSourceFormat))
                            {
                                command.Parameters.Add(new SqlParameter("@nvcDataSourceFormat", dataSourceFormat));
                            }
                            else
                            {
                                command.Parameters.Add(new SqlParameter("@nvcDataSourceFormat", DBNull.Value));
                            }
                            command.Parameters.Add(new SqlParameter("@nvcStatus", taskStatus.ToString()));
                            command.Parameters.Add(new SqlParameter("@iModifiedBy", userId));
                            command.Parameters.Add(new SqlParameter("@nvcXMLConfiguration", XMLConfiguration));

                            command.Parameters.Add(new SqlParameter("@nvcConfigurationType", configurationType));
                            command.Parameters.Add(new SqlParameter("@nvcApplicationName", taskApplication.ToString()));

                            if (!string.IsNullOrEmpty(filePath))
                            {
                                command.Parameters.Add(new SqlParameter("@nvcFilePath", filePath));
                            }
                            else
                            {
                                command.Parameters.Add(new SqlParameter("@nvcFilePath", DBNull.Value));
                            }

                            // Nothing is read back from the procedure; the task keeps the id
                            // passed in.
                            command.ExecuteNonQuery();
                        }

                        transaction.Commit();
                    }
                    catch (Exception e)
                    {
                        transaction.Rollback();
                        Logger.Error(e);
                        throw;
                    }
                }
            }

            var changeLogObjectType = GetChangeLogObjectType(taskApplication);

            if (changeLogObjectType != ChangeLogObjectType.Unknown)
            {
                Context.ChangeLog.AppendUpdateChangeLog(projectId, userId, changeLogObjectType, taskId, name);
            }

            // Tracking receives the original scheduleDate together with tzi, not the value sent to
            // the procedure.
            DataContext.SystemTask.UpdateTrackingTask(taskId, ClientId, taskApplication, taskStatus, scheduleDate, scheduleType,tzi);
        }

        /// <summary>
        /// Writes the delete change log first, while the task row still exists to supply its
        /// project and name, then deletes the task and its tracking record in one transaction. For
        /// applications without a change-log type no existence check is made, so the id goes
        /// straight to the procedure.
        /// </summary>
        public void DeleteTask(int taskId, int userId, TaskApplication taskApplication)
        {
            Logger.Trace(taskId, null, "DeleteTask taskApplication='{1}'", taskApplication);

            var changeLogObjectType = GetChangeLogObjectType(taskApplication);

            if (changeLogObjectType != ChangeLogObjectType.Unknown)
            {
                var deletedTask = GetTaskInClientDb(taskId);

                if (deletedTask == null)
                {
                    // For logged application types a missing task stops the delete with
                    // ItemNotFoundException before anything is written.
                    throw new ItemNotFoundException(taskId, "");
                }

                Context.ChangeLog.AppendDeleteChangeLog(deletedTask.ProjectId, userId, changeLogObjectType, deletedTask.Id, deletedTask.Name);
            }

            using (var connection = DataContext.Config.CreateNewConnection(ClientId))
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                {
                    try
                    {
                        using (var command = new SqlCommand("VTS_sp_DeleteTask", connection, transaction))
                        {
                            // Deletion can run long, so the command timeout is read from the
                            // SqlLongOperationTimeout setting, with 900 seconds passed to GetInt
                            // as the fallback.
                            command.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
                            command.CommandType = CommandType.StoredProcedure;
                            command.Parameters.Add(new SqlParameter("@iTaskId", taskId));
                            command.ExecuteNonQuery();
                        }
                        // The tracking record is removed before Commit, so an exception there
                        // rolls back the task deletion as well.
                        DataContext.SystemTask.DeleteTrackingTask(taskId, ClientId, taskApplication);
                        transaction.Commit();
                    }
                    catch (Exception e)
                    {
                        transaction.Rollback();
                        Logger.Error(e);
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Runs VTS_sp_DeleteTaskFiles against the database of the clientId argument, not the
        /// facade's ClientId, so the caller chooses the client.
        /// </summary>
        public void DeleteTaskFiles(int clientId, int taskId)
        {
            Logger.Trace(taskId, null, "DeleteTaskFiles");

            using (var connection = DataContext.Config.CreateNewConnection(clientId))
            {
                using (var command = new SqlCommand("VTS_sp_DeleteTaskFiles", connection))
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.Add(new SqlParameter("@iTaskId", taskId));

                    connection.Open();
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Joins the task's histories to their files and returns the highest file id, or 0 when
        /// there are none: DefaultIfEmpty(0) supplies that 0 before the descending sort, so
        /// FirstOrDefault returns either the top id or 0.
        /// </summary>
        public int GetTaskLastHistoryFileId(int taskId)
        {
            var taskLastHistoryFileId = UnitOfWork.TaskHistories
                .Join(UnitOfWork.TaskHistoryFiles, th => th.Id, thf => thf.TaskHistoryId, (th, thf) => new { th, thf })
                .Where(h => h.th.TaskId == taskId)
                .Select(h => h.thf.Id)
                .DefaultIfEmpty(0)
                .OrderByDescending(x => x)
                .FirstOrDefault();

            return taskLastHistoryFileId;
        }

        /// <summary>
        /// Metadata of the task's newest history file, highest Id first, reached through the file's
        /// VTS_TaskHistory navigation; null when none exists. The file bytes are not loaded.
        /// </summary>
        public TaskHistoryFileDTO GetTaskLastHistoryFile(int taskId)
        {
            var taskLastHistoryFile = (from x in UnitOfWork.TaskHistoryFiles
                                       where x.VTS_TaskHistory.TaskId == taskId
                                       orderby x.Id descending
                                       select new TaskHistoryFileDTO
                                       {
                                           Id = x.Id,
                                           TaskHistoryId = x.TaskHistoryId,
                                           Name = x.Name,
                                           Type = x.Type,
                                           Size = x.Size
                                       })
                                      .FirstOrDefault();

            return taskLastHistoryFile;
        }

        /// <summary>
        /// Loads one file row, Data column included, through VTS_sp_GetTaskHistoryFile; returns
        /// null unless exactly one row comes back.
        /// </summary>
        public DataInfo GetTaskHistoryFile(int taskHistoryFileId)
        {
            using (var connection = DataContext.Config.CreateNewConnection(ClientId))
            {
                connection.Open();
                using (var command = new SqlCommand("VTS_sp_GetTaskHistoryFile", connection))
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.Add(new SqlParameter("@iTaskHistoryFileId", taskHistoryFileId));

                    var data = new DataTable();
                    var adapter = new SqlDataAdapter(command);
                    adapter.Fill(data);
                    if (data != null && data.Rows.Count == 1)
                    {
                        // Files are stored compressed or raw depending on their type, so
                        // decompression is attempted and any failure is ignored, leaving the
                        // stored bytes in Data as they are.
                        try
                        {
                            data.Rows[0]["Data"] = Compresser.Decompress(data.Rows[0]["Data"] as byte[]);
                        }
                        catch
                        { }

                        return new DataInfo(data.Rows[0]);
                    }
                    else
                    {
                        return null;
                    }
                }
            }
        }

        /// <summary>
        /// Streams a stored file into the caller's stream without loading it into a DataTable: a
        /// decompressing copy is tried first and, when it reports failure, the raw bytes are copied
        /// instead.
        /// </summary>
        public void WriteTaskHistoryFile(int id, Stream stream)
        {
            using (var connection = DataContext.Config.CreateNewConnection(ClientId))
            {
                connection.Open();
                using (var command = new SqlCommand("VTS_sp_GetTaskHistoryFileData", connection))
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.Add(new SqlParameter("@id", id));
                    var dbStreamReader = new DbStreamReader(command);
                    if (!dbStreamReader.TryCopyToDecompress(stream))
                    {
                        dbStreamReader.CopyToRaw(stream);
                    }
                }
            }
        }

        /// <summary>
        /// Sets, or clears with null, the email notification of an existing task; an unknown id is
        /// ignored.
        /// </summary>
        public void UpdateTaskEmailNotificationId(int taskId, TaskApplication taskApplication, int? emailNotificationId)
        {
            var task = GetTaskInClientDb(taskId);
            if (task != null)
            {
                task.EmailNotificationId = emailNotificationId;
                UnitOfWork.SaveChanges();
            }
        }

        /// <summary>
        /// Returns the user recorded in ModifiedBy, looked up through Context.User; null when the
        /// task is missing or ModifiedBy is empty. CreatedBy is not read here.
        /// </summary>
        public UserDTO GetTaskCreator(int taskId)
        {
            var task = GetTask(taskId);

            if (task == null)
            {
                return null;
            }
            UserDTO user = null;

            if (task.ModifiedBy.HasValue)
            {
                if (int.TryParse(task.ModifiedBy.Value.ToString(), out var userId))
                {
                    user = Context.User.GetUser(userId);
                }
            }

            return user;
        }

        /// <summary>
        /// Starts a new run record for the task and returns its id from the procedure's scalar
        /// result; that id is what CreateTaskHistoryFile and UpdateTaskHistory take.
        /// </summary>
        public int CreateTaskHistory(int taskId)
        {
            using (var connection = DataContext.Config.CreateNewConnection(ClientId))
            {
                connection.Open();
                using (var command = new SqlCommand("VTS_sp_CreateTaskHistory", connection))
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.Add(new SqlParameter("@iTaskId", taskId));

                    return (int)command.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// The byte-array and stream overloads wrap their data in SqlBytes and share one private
        /// writer.
        /// </summary>
        public virtual void CreateTaskFile(int taskId, string fileName, string fileType, byte[] buffer)
        {
            CreateTaskFile(taskId, fileName, fileType, new SqlBytes(buffer));
        }
        public virtual void CreateTaskFile(int taskId, string fileName, string fileType, Stream stream)
        {
            CreateTaskFile(taskId, fileName, fileType, new SqlBytes(stream));
        }
        private void CreateTaskFile(int taskId, string fileName, string fileType, SqlBytes data)
        {
            var compressFile = CompressFileType(fileType);

            using (var connection = DataContext.Config.CreateNewConnection(ClientId))
            {
                connection.Open();
                using (var command = new SqlCommand("VTS_sp_CreateTaskFile", connection))
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.Add(new SqlParameter("@iTaskId", taskId));
                    command.Parameters.Add(new SqlParameter("@nvcName", fileName));
                    command.Parameters.Add(new SqlParameter("@nvcType", fileType));
                    command.Parameters.Add(new SqlParameter("@iSize", data.Length));


                    if (compressFile)
                    {
                        // The compressed copy is built in a temporary file stream rather than in
                        // memory, and that stream itself is bound to @imgData, so the data is read
                        // from it when the command runs.
                        using (FileStream compressedStream = FileHelper.CreateTempFileStream())
                        {
                            // leaveOpen is true so disposing the GZipStream, which writes its last
                            // block and footer, does not close the temporary stream; it is then
                            // rewound to 0 so the command reads from the start.
                            using (System.IO.Compression.GZipStream zip = new System.IO.Compression.GZipStream(compressedStream, System.IO.Compression.CompressionMode.Compress, true))
                            {
                                data.Stream.CopyTo(zip);
                            }
                            compressedStream.Position = 0;

                            command.Parameters.Add(new SqlParameter("@imgData", compressedStream));
                            command.ExecuteNonQuery();
                        }
                    }
                    else
                    {
                        command.Parameters.Add(new SqlParameter("@imgData", data));
                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        public virtual void CreateTaskHistoryFile(int taskHistoryId, string fileName, string fileType, byte[] buffer)
        {
            CreateTaskHistoryFile(taskHistoryId, fileName, fileType, new SqlBytes(buffer));
        }
        public virtual void CreateTaskHistoryFile(int taskHistoryId, string fileName, string fileType, Stream stream)
        {
            CreateTaskHistoryFile(taskHistoryId, fileName, fileType, new SqlBytes(stream));
        }
        /// <summary>
        /// Same compression rule and size recording as CreateTaskFile, but the file is attached to
        /// a history run through VTS_sp_CreateTaskHistoryFile.
        /// </summary>
        private void CreateTaskHistoryFile(int taskHistoryId, string fileName, string fileType, SqlBytes data)
        {
            var compressFile = CompressFileType(fileType);

            using (var connection = DataContext.Config.CreateNewConnection(ClientId))
            {
                connection.Open();
                using (var command = new SqlCommand("VTS_sp_CreateTaskHistoryFile", connection))
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.Add(new SqlParameter("@iTaskHistoryId", taskHistoryId));
                    command.Parameters.Add(new SqlParameter("@nvcName", fileName));
                    command.Parameters.Add(new SqlParameter("@nvcType", fileType));
                    command.Parameters.Add(new SqlParameter("@iSize", data.Length));

                    if (compressFile)
                    {
                        using (FileStream compressedStream = FileHelper.CreateTempFileStream())
                        {
                            using (System.IO.Compression.GZipStream zip = new System.IO.Compression.GZipStream(compressedStream, System.IO.Compression.CompressionMode.Compress, true))
                            {
                                data.Stream.CopyTo(zip);
                            }
                            compressedStream.Position = 0;

                            command.Parameters.Add(new SqlParameter("@imgData", compressedStream));
                            command.ExecuteNonQuery();
                        }
                    }
                    else
                    {
                        command.Parameters.Add(new SqlParameter("@imgData", data));
                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// True unless fileType equals one of the configured ExtensionsExcludedFromCompression,
        /// ignoring case; an empty exclusion list compresses every file. For example, if "zip" is
        /// excluded, a fileType of "ZIP" is stored raw.
        /// </summary>
        private bool CompressFileType(string fileType)
        {
            var able = !DataContext.Config.ExtensionsExcludedFromCompression.Any(s => s.Equals(fileType, StringComparison.InvariantCultureIgnoreCase));

            return able;
        }

        public DataTable GetTasksForApplication(int projectId, string applicationName, int? userId = null)
        {
            try
            {
                using (var connection = DataContext.Config.CreateNewConnection(ClientId))
                {
                    connection.Open();
                    using (var command = new SqlCommand("VTS_sp_GetTasksForApplication", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add(new SqlParameter("@iProjectId", projectId));
                        command.Parameters.Add(new SqlParameter("@nvcApplicationName", applicationName));
                        if (userId != null)
                        {
                            command.Parameters.Add(new SqlParameter("@iUserId", userId.Value));
                        }

                        var data = new DataTable();
                        var adapter = new SqlDataAdapter(command);
                        adapter.Fill(data);

                        return data;
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
                throw;
            }
        }

        /// <summary>
        /// Looks up the history row whose Id equals taskId, sets its message and saves.
        /// </summary>
        public void UpdateTaskHistoryMessage(int taskId, string message)
        {
            var task = UnitOfWork.TaskHistories.FirstOrDefault(x => x.Id == taskId);
            task.Message = message;
            UnitOfWork.SaveChanges();
        }

        /// <summary>
        /// Grid of panel-sync entries for a survey, read from task rows with TaskType 0x12 joined
        /// to the user in ModifiedBy; the inner join leaves out tasks without a ModifiedBy or
        /// without a matching user.
        /// </summary>
        public DataTableResultDTO GetPanelSyncTaskHistories(DataTableParamsDTO tableParams, int surveyId)
        {
            var taskHistories = from task in UnitOfWork.Tasks
                                join user in UnitOfWork.Users
                                on task.ModifiedBy equals user.Id
                                where task.TaskType == 0x12 && task.ProjectId == surveyId
                                select new PanelSyncTaskHistoryDTO
                                {
                                    // ExecutionDateTime falls back to ScheduleDateTime when
                                    // LastExecutionDateTime is null, and ErrorMessage is the empty
                                    // string, not null, for any status other than Failed.
                                    TaskId = task.Id,
                                    Status = task.Status,
                                    UserName = user.UserName,
                                    ExecutionDateTime = task.LastExecutionDateTime ?? task.ScheduleDateTime,
                                    ErrorMessage = task.Status == "Failed" ? task.Message : ""
                                };

            var result = Evsano.Data.DataGrid.DataTableHelper.GetDataTableResult(tableParams, taskHistories, false, "Id", true);

            return result;
        }

        /// <summary>
        /// First Running or Pending task of TaskType 0x12 in the survey, with only id, status and
        /// last execution time filled; null when none.
        /// </summary>
        public PanelSyncTaskHistoryDTO GetRunningOrPendingPanelSynchTask(int surveyId)
        {
            var taskHistories = (from task in UnitOfWork.Tasks
                                 where task.TaskType == 0x12 && task.ProjectId == surveyId && (task.Status == "Running" || task.Status == "Pending")
                                 select new PanelSyncTaskHistoryDTO
                                 {
                                     TaskId = task.Id,
                                     Status = task.Status,
                                     ExecutionDateTime = task.LastExecutionDateTime
                                 }).FirstOrDefault();

            return taskHistories;
        }

        /// <summary>
        /// Returns the message of the first history row found for the task, with no ordering
        /// applied; null when the task has no history.
        /// </summary>
        public string GetTaskHistoryMessage(int taskId)
        {
            var message = UnitOfWork.TaskHistories.Where(history => history.TaskId == taskId)
                                 .Select(history => history.Message)
                                 .FirstOrDefault();

            return message;
        }

        /// <summary>
        /// Latest completed run, taken as the highest history Id with status Completed; null when
        /// no run has completed.
        /// </summary>
        public TaskHistory GetLastCompletedTaskHistory(int taskId)
        {
            var taskHistory = UnitOfWork.TaskHistories
                                .Where(history => history.TaskId == taskId && history.Status == "Completed")
                                .OrderByDescending(history => history.Id)
                                .FirstOrDefault();

            return taskHistory;
        }

        /// <summary>
        /// Returns an unexecuted query of tasks whose project is in projectIds; the filter runs
        /// when the caller enumerates it.
        /// </summary>
        public IEnumerable<Task> GetTasks(int[] projectIds)
        {
            return UnitOfWork.Tasks.Where(x => projectIds.Contains(x.ProjectId));
        }
    }
}
