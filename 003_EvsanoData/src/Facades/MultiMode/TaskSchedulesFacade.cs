/*
 * Maps task-schedule operations onto command-center routes under tasks/schedules through
 * CommandCenterProxy, using the inherited Token. Single reads return a new, empty DTO when the
 * response is empty. Create returns the ScheduleId from the POST result, and updates take their
 * route key from the DTO. Run, sync and override are body-less PUTs on sub-routes of one schedule,
 * addressed by its Guid.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Evsano.API;
using Evsano.API.TaskSchedule;
using Evsano.API.TaskSchedule.DTO;
using Evsano.Data.DataGrid;
using Evsano.API.DTO;
using Evsano.API.Projects.DTO;

namespace Evsano.Data.Facades.MultiMode
{
    public class TaskSchedulesFacade : MultiModeFacade, ITaskSchedulesFacade
    {
        public TaskSchedulesFacade(MultiModeContext context) : base(context)
        {
        }

        public DataTableResultDTO GetTaskSchedules(DataTableParamsDTO tableParams)
        {
            return CommandCenterProxy.ExecuteDataTableRequest<TaskScheduleDTO>($"tasks/schedules", Token, tableParams);
        }

        /// <summary>
        /// An empty response yields a new TaskScheduleDTO rather than null, so callers cannot tell
        /// "not found" from an empty schedule by null alone.
        /// </summary>
        public TaskScheduleDTO GetTaskSchedule(Guid scheduleId)
        {
            var queryResult = CommandCenterProxy.ExecuteGetRequest($"tasks/schedules/{scheduleId}", Token);
            if (string.IsNullOrEmpty(queryResult))
            {
                return new TaskScheduleDTO();
            }
            return JsonConvert.DeserializeObject<TaskScheduleDTO>(queryResult);
        }

        public TaskScheduleLogsDTO GetTaskScheduleLogs(Guid scheduleId)
        {
            // Logs come from their own sub-route of the schedule, and an empty response likewise
            // gives an empty logs DTO.
            var queryResult = CommandCenterProxy.ExecuteGetRequest($"tasks/schedules/{scheduleId}/logs", Token);
            if (string.IsNullOrEmpty(queryResult))
            {
                return new TaskScheduleLogsDTO();
            }
            return JsonConvert.DeserializeObject<TaskScheduleLogsDTO>(queryResult);
        }

        public Guid CreateTaskSchedule(TaskScheduleDTO schedule)
        {
            // The Guid returned is the ScheduleId read from the typed POST result, not a value
            // generated here.
            return CommandCenterProxy.ExecutePostRequest<TaskScheduleDTO>("tasks/schedules/", Token, schedule).ScheduleId;
        }

        public void UpdateTaskSchedule(TaskScheduleDTO schedule)
        {
            // The route takes schedule.ScheduleId, so the DTO must carry the Id of an existing
            // schedule.
            CommandCenterProxy.ExecutePutRequest($"tasks/schedules/{schedule.ScheduleId}", Token, schedule);
        }

        public void RunTaskSchedule(Guid scheduleId)
        {
            // These action PUTs send no body; the action is named only by the last route segment.
            CommandCenterProxy.ExecutePutRequest($"tasks/schedules/{scheduleId}/run", Token);
        }

        public void SyncTaskSchedule(Guid scheduleId)
        {
            CommandCenterProxy.ExecutePutRequest($"tasks/schedules/{scheduleId}/sync", Token);
        }

        public void OverrideTaskSchedule(Guid scheduleId)
        {
            CommandCenterProxy.ExecutePutRequest($"tasks/schedules/{scheduleId}/override", Token);
        }

        public void DeleteTaskSchedule(Guid scheduleId)
        {
            CommandCenterProxy.ExecuteDeleteRequest($"tasks/schedules/{scheduleId}", Token);
        }

        public IEnumerable<ProjectDTO> GetProjectsForAutocomplete()
        {
            var queryResult = CommandCenterProxy.ExecuteGetRequest($"tasks/schedules/projects/", Token);
            // Deserializes the project list straight from the response for schedule autocomplete.
            return JsonConvert.DeserializeObject<IEnumerable<ProjectDTO>>(queryResult);
        }
    }
}
