/*
 * Declares the task schedule calls, where every schedule is keyed by a Guid that
 * CreateTaskSchedule returns. Besides create, read, update and delete, a schedule can be run,
 * synced or overridden by its Guid, and its logs can be read.
 */
using Evsano.API.DTO;
using Evsano.API.Projects.DTO;
using Evsano.API.TaskSchedule.DTO;
using System;
using System.Collections.Generic;

namespace Evsano.Data.Facades.MultiMode
{
    public interface ITaskSchedulesFacade
    {
        Guid CreateTaskSchedule(TaskScheduleDTO schedule);
        void DeleteTaskSchedule(Guid scheduleId);
        IEnumerable<ProjectDTO> GetProjectsForAutocomplete();
        TaskScheduleDTO GetTaskSchedule(Guid scheduleId);
        TaskScheduleLogsDTO GetTaskScheduleLogs(Guid scheduleId);
        /// <summary>
        /// The paged list returns the untyped DataTableResultDTO.
        /// </summary>
        DataTableResultDTO GetTaskSchedules(DataTableParamsDTO tableParams);
        void OverrideTaskSchedule(Guid scheduleId);
        void RunTaskSchedule(Guid scheduleId);
        void SyncTaskSchedule(Guid scheduleId);
        void UpdateTaskSchedule(TaskScheduleDTO schedule);
    }
}
