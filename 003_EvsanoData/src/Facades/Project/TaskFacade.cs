/*
 * Reads and controls a project's background tasks through REST calls under
 * projects/{ProjectId}/tasks. These cover paged lists of active tasks and of logs, one active
 * task, abort, a project-wide status flag and the logs of one task. Paged calls use the proxy's
 * data-table request typed as TaskLogDTO, and single reads deserialize JSON with Json.NET.
 */
using Evsano.API.DTO;
using Evsano.API.Projects.DTO;
using Newtonsoft.Json;
using System;

namespace Evsano.Data.Facades.Project
{
    public class TaskFacade : ProjectDataContextFacade, ITaskFacade
    {
        public TaskFacade(MultiModeContext context) : base(context) { }

        public DataTableResultDTO GetActiveTasks(DataTableParamsDTO tableParams)
        {
            string url = $"projects/{ProjectId}/tasks/active";
            var result = CommandCenterProxy.ExecuteDataTableRequest<TaskLogDTO>(url, Token, tableParams);
            return result;
        }

        public DataTableResultDTO GetTasksLogs(DataTableParamsDTO tableParams)
        {
            string url = $"projects/{ProjectId}/tasks/logs";
            var tasksLogs = CommandCenterProxy.ExecuteDataTableRequest<TaskLogDTO>(url, Token, tableParams);
            return tasksLogs;
        }

        public TaskLogDTO GetTask(Guid taskId)
        {
            string url = $"projects/{ProjectId}/tasks/active/{taskId}";
            var json = CommandCenterProxy.ExecuteGetRequest(url, Token);
            // An empty reply gives a new TaskLogDTO rather than null.
            if (string.IsNullOrEmpty(json))
                return new TaskLogDTO();

            var result = JsonConvert.DeserializeObject<TaskLogDTO>(json);
            return result;
        }

        public void AbortTask(Guid taskId)
        {
            // Same URL as GetTask, but a PUT with a null body aborts the task instead of reading
            // it.
            string url = $"projects/{ProjectId}/tasks/active/{taskId}";
            CommandCenterProxy.ExecutePutRequest(url, Token, null);
        }

        public bool GetTaskStatus()
        {
            string url = $"projects/{ProjectId}/tasks/status";
            var json = CommandCenterProxy.ExecuteGetRequest(url, Token);
            // An empty reply counts as false. Otherwise the body must be a JSON boolean, such as
            // "true" giving true.
            return !string.IsNullOrEmpty(json) && JsonConvert.DeserializeObject<bool>(json);
        }

        public DataTableResultDTO GetTaskLogs(string taskId, DataTableParamsDTO tableParams)
        {
            // Here the task id is a string placed straight in the path, whereas GetTask and
            // AbortTask take a Guid.
            string url = $"projects/{ProjectId}/tasks/{taskId}/logs";
            var tasksLogs = CommandCenterProxy.ExecuteDataTableRequest<TaskLogDTO>(url, Token, tableParams);
            return tasksLogs;
        }
    }
}
