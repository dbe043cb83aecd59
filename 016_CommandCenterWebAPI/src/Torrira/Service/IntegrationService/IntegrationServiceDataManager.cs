using System;
using Torrira.Common.DataAccessLayer;
using Torrira.Data;
using Torrira.Service.IntegrationService.Proxies;
using Torrira.Service.IntegrationService.Tasks;

namespace Torrira.Service.IntegrationService.Data
{
    /// <summary>
    /// The integration service's task queue, kept in the IntegrationTask table of the system
    /// database (see IntegrationTask.sql beside this file): the Web API queues a task there and
    /// switches it between idle and suspended; the integration service runs what it finds.
    /// </summary>
    public class IntegrationServiceDataManager
    {
        private const string InsertTaskSQL =
            "INSERT INTO [IntegrationTask] ([Type], [ProxyType], [Status], [ProjectId], [Parameters], [ScheduleDateTime], [CreatedBy], [CreationDate]) " +
            "VALUES (@type, @proxyType, @status, @projectId, @parameters, @scheduleDateTime, @createdBy, @creationDate); " +
            "SELECT CAST(SCOPE_IDENTITY() AS int);";

        /// <summary>Queues the task and returns its id.</summary>
        public int CreateTask(IntegrationTaskDTO task)
        {
            object id = BaseBusinessClass.CreateSystemDbClient().RetrieveScalar(InsertTaskSQL, new[]
            {
                new VxDbParameter(VxDbType.Sql, "@type", (object)(int)task.Type),
                new VxDbParameter(VxDbType.Sql, "@proxyType", (object)(int)task.ProxyType),
                new VxDbParameter(VxDbType.Sql, "@status", (object)(int)task.Status),
                new VxDbParameter(VxDbType.Sql, "@projectId", (object)task.ProjectId),
                new VxDbParameter(VxDbType.Sql, "@parameters", (object)task.Parameters ?? DBNull.Value),
                new VxDbParameter(VxDbType.Sql, "@scheduleDateTime", (object)task.ScheduleDateTime ?? DBNull.Value),
                new VxDbParameter(VxDbType.Sql, "@createdBy", (object)task.CreatedBy),
                new VxDbParameter(VxDbType.Sql, "@creationDate", (object)(task.CreationDate ?? DateTime.UtcNow))
            });
            task.Id = Convert.ToInt32(id);
            return task.Id;
        }

        public void SetTaskIdle(IntegrationTaskDTO task)
        {
            SetTaskStatus(task, TaskStatus.Idle);
        }

        public void SetTaskSuspended(IntegrationTaskDTO task)
        {
            SetTaskStatus(task, TaskStatus.Suspended);
        }

        private static void SetTaskStatus(IntegrationTaskDTO task, TaskStatus status)
        {
            BaseBusinessClass.CreateSystemDbClient().ExecuteNonQuery("UPDATE [IntegrationTask] SET [Status] = @status WHERE [Id] = @id", new[]
            {
                new VxDbParameter(VxDbType.Sql, "@status", (object)(int)status),
                new VxDbParameter(VxDbType.Sql, "@id", (object)task.Id)
            });
            task.Status = status;
        }
    }

    /// <summary>A row of the integration task queue.</summary>
    public class IntegrationTaskDTO
    {
        public int Id { get; set; }
        public TaskType Type { get; set; }
        public ProxyType ProxyType { get; set; }
        public TaskStatus Status { get; set; }
        public int ProjectId { get; set; }
        /// <summary>The task's settings, serialized as JSON.</summary>
        public string Parameters { get; set; }
        public DateTime? ScheduleDateTime { get; set; }
        public int CreatedBy { get; set; }
        public DateTime? CreationDate { get; set; }
    }
}

namespace Torrira.Service.IntegrationService.Tasks
{
    /// <summary>
    /// Kinds of integration task; the numbers are those of the portal's IntegrationTaskType, which
    /// lists the same queue's tasks.
    /// </summary>
    public enum TaskType
    {
        QuotasSynchronization = 5
    }

    /// <summary>
    /// States of an integration task; the numbers are those of the portal's IntegrationTaskStatus.
    /// </summary>
    public enum TaskStatus
    {
        Idle = 0,
        Suspended = 4
    }

    /// <summary>The settings of a quotas synchronization task (its Parameters).</summary>
    public class QuotasSynchronizationSettings
    {
        /// <summary>Minutes between two runs.</summary>
        public int ExecutionInterval { get; set; }
        public int ProjectId { get; set; }
        public int ModuleId { get; set; }
    }
}
