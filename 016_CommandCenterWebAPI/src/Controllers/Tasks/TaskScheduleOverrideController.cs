/*
 * Replaces a schedule's Windows task registration with the definition stored in the web scheduler
 * database, and logs the action. The schedule is read by GUID, and its Windows task is
 * unregistered and then registered again from the database record. A log entry is then saved.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using CommandCenter.WebAPI.Filters;
using Evsano.Framework.Security;
using Torrira.WebScheduler.Library.Helpers;
using Torrira.WebScheduler.Library.Models;


namespace CommandCenter.WebAPI.Controllers.Tasks
{
    public class TaskScheduleOverrideController : BaseApiController
    {
        /// <summary>
        /// Override specified schedule changes in windows with database values
        /// </summary>
        /// <param name="scheduleId">Identification of schedule in web scheduler database</param>                
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Put(string scheduleId)
        {
            Guid guid = new Guid(scheduleId);

            ScheduleRepository reps = new ScheduleRepository(ScheduleWorker.GetSystemConnectionString());
            var schedule = reps.GetById(guid);
            // An unknown schedule id returns 404 before Windows is touched.
            if (schedule == null)
            {
                return Request.CreateResponse(HttpStatusCode.NotFound);
            }
            ScheduleWorker.Vtws.UnregisterTsTask(schedule.taskId, schedule.scheduleId);
            ScheduleWorker.Vtws.RegisterTsTaskDefinition(schedule, true, "");
            // The log entry stores the user id as text plus two resource keys, and SaveChanges
            // persists it.
            reps.AddLog(guid, DateTime.UtcNow, CurrentIdentity.DSUserId.ToString(), "WS_SchedulerName", "WS_Log_OverridedWindows");
            reps.SaveChanges();
            return Request.CreateResponse(HttpStatusCode.OK);
        }
    }
}
