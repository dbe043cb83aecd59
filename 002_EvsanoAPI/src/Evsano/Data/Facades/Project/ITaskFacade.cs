/*
 * Declares monitoring of running and logged tasks for the project set through the inherited
 * ProjectId. It covers active and logged tasks, one task or its logs, a bool status and aborting a
 * task.
 */
using System;
using A4S = Evsano.API.Projects;
using System.Web.Configuration;
using Evsano.API.DTO;
using Evsano.API.MultiMode.DTO;
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;


namespace Evsano.Data.Facades.Project
{
    public interface ITaskFacade : IProjectDataContextFacade
    {
        /// <summary>
        /// AbortTask and GetTask take a Guid, while GetTaskLogs takes the task id as a string.
        /// </summary>
        void AbortTask(Guid taskId);
        DataTableResultDTO GetActiveTasks(DataTableParamsDTO tableParams);
        TaskLogDTO GetTask(Guid taskId);
        DataTableResultDTO GetTaskLogs(string taskId, DataTableParamsDTO tableParams);
        DataTableResultDTO GetTasksLogs(DataTableParamsDTO tableParams);
        /// <summary>
        /// Takes no task id and returns a single bool for the current project.
        /// </summary>
        bool GetTaskStatus();
    }
}
