/*
 * Builds a TaskScheduleLog view of one web scheduler schedule together with its log entries. A
 * ScheduleRepository on the system connection string supplies the schedule, its logs, the project
 * name and the user names. Each log message is translated through the resource manager before the
 * result is returned with 200 OK.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using CommandCenter.API.Definition;
using CommandCenter.WebAPI.Converters;
using CommandCenter.WebAPI.Filters;
using Evsano.Framework.Security;
using Torrira.WebScheduler.Library.Models;
using Microsoft.Win32.TaskScheduler;
using Torrira.WebScheduler.Library.Helpers;
using Torrira.Resources.ResourceManager;
using Torrira.Service;


namespace CommandCenter.WebAPI.Controllers.Tasks
{
    public class TaskScheduleLogsController : BaseApiController
    {
        /// <summary>
        /// Returns specified schedule
        /// </summary>        
        /// <param name="scheduleId">Identification of schedule in web scheduler database</param>        
        [HttpResponseContentType(typeof(API.Definition.TaskScheduleLog))]
        public HttpResponseMessage Get(string scheduleId)
        {
            // The Guid constructor throws FormatException when scheduleId is not a GUID string.
            Guid guid = new Guid(scheduleId);
            ScheduleRepository reps = new ScheduleRepository(ScheduleWorker.GetSystemConnectionString());
            var results = reps.GetScheduleLogs(guid, 100);

            ResourceManager ressourceManager = InternationalService.Instance.RessourceManagerInstance;
            var sch = reps.GetById(guid);
            var language = CurrentIdentity.Language;
            var id = 0;
            // A user id that is not an integer falls back to 0 before the user-name lookup.
            if (!int.TryParse(sch.Task.userId, out id))
            {
                id = 0;
            }
            // A null modifiedBy becomes its type's default value, and ProjectName parses
            // scheduleId again into the same GUID. Each log message is used as a resource key
            // wrapped in double hashes, e.g. message "X" is looked up as "##X##". ToList runs the
            // user-name lookup for each log before the response is created.
            var schedule = new API.Definition.TaskScheduleLog
            {
                ScheduleId = sch.scheduleId,
                Name = sch.name,
                ModifiedBy = sch.modifiedBy.GetValueOrDefault(),
                ModifiedDate = sch.modified,
                TaskTitle = sch.Task.taskTitle,
                TaskModifiedBy = reps.GetUserName(id),
                TaskModifiedDate = sch.Task.savedOn,
                ProjectId = sch.Task.projectId,
                ProjectName = reps.GetScheduleProjectName(new Guid(scheduleId)),
                ScheduleLogs = results.Select(s => 
                    new API.Definition.ScheduleLog
                    {
                        Id = s.Id,
                        Message = ressourceManager.GetStringTranslated(string.Format("##{0}##", s.message), language),
                        ScheduleId = s.scheduleId,
                        Sender = s.sender,
                        UserName = reps.GetUserName(s.userName),
                        WrittenOnUTC = s.writtenOnUTC
                    }
                ).ToList()
            };

            return Request.CreateResponse(HttpStatusCode.OK, schedule);
        }
    }
}
