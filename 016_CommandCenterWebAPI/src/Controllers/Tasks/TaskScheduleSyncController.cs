/*
 * Overwrites a schedule's database record with the version currently registered in Windows. The
 * stored schedule supplies the task and schedule ids for GetScheduleFromWindows. When Windows has
 * the schedule, the old record is deleted and the Windows copy is added along with a log entry.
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
    public class TaskScheduleSyncController : BaseApiController
    {

        /// <summary>
        /// Returns specified schedule based on database values and sync's it with windows task server
        /// </summary>
        /// <param name="scheduleId">Identification of schedule in web scheduler database</param>        
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Put(string scheduleId)
        {
            Guid guid = new Guid(scheduleId);

            ScheduleRepository reps = new ScheduleRepository(ScheduleWorker.GetSystemConnectionString());
            var existingS = reps.GetById(guid);
            var existingWS = ScheduleWorker.GetScheduleFromWindows(existingS.taskId, existingS.scheduleId, existingS);
            // A schedule missing from Windows returns 404 and leaves the database record
            // untouched.
            if (existingWS == null)
            {
                return Request.CreateResponse(HttpStatusCode.NotFound);
            }
            // The delete is saved by itself before the Windows copy is added under the same
            // schedule id; the add and the log entry are saved together afterwards.
            reps.Delete(existingS.scheduleId);
            reps.SaveChanges();
            reps.Add(existingWS);
            reps.AddLog(guid, DateTime.UtcNow, CurrentIdentity.DSUserId.ToString(), "WS_SchedulerName", "WS_Log_SyncedToDatabase");
            reps.SaveChanges();
            return Request.CreateResponse(HttpStatusCode.OK);
        }
    }
}
