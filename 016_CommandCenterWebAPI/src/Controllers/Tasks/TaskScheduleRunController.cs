/*
 * Starts a stored schedule's Windows task at once and logs the manual run. The user's time zone is
 * resolved through TimeZoneMap and passed with the schedule to RunTask. A log entry is saved only
 * when RunTask reports success.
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
using Torrira.Globalization;

namespace CommandCenter.WebAPI.Controllers.Tasks
{
    public class TaskScheduleRunController : BaseApiController
    {
        /// <summary>
        /// Execute specified schedule in windows 
        /// </summary>
        /// <param name="scheduleId">Identification of schedule in web scheduler database</param>
        [HttpResponseContentType(typeof(Schedule))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Put(string scheduleId)
        {
            TimeZoneMap tzm = new TimeZoneMap();
            // TimeZoneMap turns the identity's time zone id into the TimeZoneInfo that RunTask
            // receives.
            var timeZone = tzm.TimeZoneInfoById(CurrentIdentity.TimeZone);
            ScheduleRepository reps = new ScheduleRepository(ScheduleWorker.GetSystemConnectionString());            
            var guid = new Guid(scheduleId);
            var exists = reps.GetById(guid);
            if (ScheduleWorker.Vtws.RunTask(exists, guid, timeZone))
            {
                reps.AddLog(guid, DateTime.UtcNow, CurrentIdentity.DSUserId.ToString(), "WS_SchedulerName", "WS_Log_ManualRun");
                reps.SaveChanges();
            }
            // The reply is 200 OK whether or not RunTask succeeded; only the log entry depends on
            // the result.
            return Request.CreateResponse(HttpStatusCode.OK);
        }
    }
}
