/*
 * Declares the contracts shared by task servers and clients. ITaskInfo holds a task's identity and
 * progress, and ITask adds Start, Stop and the last error. ITaskPassport describes the machine,
 * application, user and project behind a request and can encrypt itself. ITaskManager is the
 * server-side service that TaskClient obtains as a remoting proxy, so each of its calls goes to
 * the task server.
 */
using System;

namespace Torrira.Task.BaseLib
{
    public interface ITask : ITaskInfo
    {
        /// <summary>
        /// Task.Start returns null once Stop has been called and throws otherwise.
        /// </summary>
        object Start();
        void Stop();

        Exception LastException { get; }
    }

    public interface ITaskInfo
    {
        Guid Id { get; set; }
        Guid ReferenceTaskId { get; set; }
        bool IsWebApi { get; set; }
        string ConfigXML { get; set; }
        string ProjectName { get; set; }
        /// <summary>
        /// Read-only, unlike Id, ReferenceTaskId and the other settable members, so the
        /// implementation alone decides a task's name.
        /// </summary>
        string Name { get; }
        int Progress { get; }
    }

    public interface ITaskManager
    {
        string ExecuteThreadedTask(ITaskPassport _passport, ITask _task);
        string ExecuteThreadedTaskReregisterSchedule(ITaskPassport _passport, ITask _task, Guid _scheduleId, TimeZoneInfo _windowsTaskSchedulerTz);
        object ExecuteNonThreadedTask(ITaskPassport _passport, ITask _task);
        int ExecutedTaskCount { get; }
        /// <summary>
        /// TaskInfo is a MarshalByRefObject, so the TaskInfo results of these members reach remote
        /// callers as proxies to server-side objects.
        /// </summary>
        TaskInfo[] GetActiveTasksInfo(string _projectId);
        TaskInfo[] GetActiveTasksInfo();
        TaskInfo GetTaskInfo(string _taskId);

        TaskInfo GetTaskInfoByReferenceId(Guid referenceTaskId, int timeZone);
        System.Data.DataSet GetTaskHistoryByReferenceId(Guid referenceTaskId, int timeZone);
        void StopTask(string taskID);
        void StopTaskByReferenceId(string referenceTaskId, int timeZone);
        void StopTaskManager();
        string GetTaskServerDatabase();
        string GetTaskServerExecutingPath();
        string SaveTask(ITaskPassport _passport, ITask _task);
        string SaveTask(ITaskPassport passport, ITask task, string configurationDtoXml);
        string SaveTask(Guid taskId, ITaskPassport passport, ITask task, string configurationDtoXml);
        string SaveTaskConfigXML(Guid taskId, string configurationDtoXml);
        string SaveTaskConfig(ITask _task, string configurationDtoXml);
        TaskInfo[] GetSavedTasks(string _localTimeZone, string _className);
        TaskInfo[] GetSavedTasks(int _projectId, string _localTimeZone, string _className);
        ITask LoadTask(string _taskId);
        string LoadTaskXml(string taskId);
        ITaskPassport LoadTaskPassport(string _taskId);
        int ActiveTaskCount();
        bool RetrieveTaskByName(string _taskName);
        TaskInfo RetrieveTask(string taskName, string _localTimeZone);
        TaskInfo RetrieveTask(Guid taskId, string localTimeZone);
        TaskInfo RetrieveTask(ITaskPassport passport, string taskName, string taskClassName);
        bool IsTaskScheduled(string _taskId);
        System.Data.DataTable TaskScheduleInfo(string taskId, string localTimeZone);
        void DeleteTask(string _taskId);
    }

    public interface ITaskPassport
    {
        string MachineId { get; }
        string ApplicationId { get; }
        string UserId { get; }
        string ProjectId { get; }
        string GetEncripted(string _IV, string _Key);
    }
}
