/*
 * Reads, updates and deletes one quota schedule of a project through QuotasSchedule. Each action
 * requires the client role and the USE_QUOTA_DEF right on projectId. Get and Put pass the caller's
 * time zone along with the schedule data. Put and Delete notify project settings after the write.
 */
using Evsano.Framework.Security;
using CommandCenter.API.Definition.Quotas;
using CommandCenter.WebAPI.Converters;
using CommandCenter.WebAPI.Filters;
using Torrira.Data;
using Torrira.Service;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;

namespace CommandCenter.WebAPI.Controllers.Quotas
{
	[ApiExplorerSettings(IgnoreApi=true)]
	public class ProjectScheduleController : BaseApiController
	{		
		[HttpResponseContentType(typeof(IEnumerable<Schedule>))]
		[AuthorizeSecurityRole(SecurityRole.Client)]
		[AuthorizeObject("projectId", "USE_QUOTA_DEF")]
		public HttpResponseMessage Get(int projectId, int scheduleId)
		{		
			var schedule = Enumerable.Empty<Stratum>();
			DataSet ds = new DataSet();
			// The DataSet created on the previous line is replaced by the one that GetSchedule
			// returns.
			ds = (new QuotasSchedule()).GetSchedule((uint)projectId, CurrentIdentity.TimeZone, scheduleId);
			
			// Only the first row is converted. With no table or no rows, the reply is still 200
			// with an empty Schedule.
			return Request.CreateResponse(HttpStatusCode.OK, ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0 ? ScheduleConverter.Convert(ds.Tables[0].Rows[0]) : new Schedule());
		}

		[AuthorizeSecurityRole(SecurityRole.Client)]
		[AuthorizeObject("projectId", "USE_QUOTA_DEF")]
		public HttpResponseMessage Put(int projectId, int scheduleId, [FromBody] Schedule schedule)
		{
			(new QuotasSchedule()).UpdateSchedule(projectId, CurrentIdentity.DSUserId, CurrentIdentity.TimeZone, ScheduleConverter.Convert(schedule));

			// Runs only after UpdateSchedule returns, so an exception there skips the notification
			// and the 200 reply.
			APIHelper.NotifyProjectSettings(CurrentIdentity.DirectoryServerClient, projectId);

			return Request.CreateResponse(HttpStatusCode.OK);
		}

		[AuthorizeSecurityRole(SecurityRole.Client)]
		[AuthorizeObject("projectId", "USE_QUOTA_DEF")]
		public HttpResponseMessage Delete(int projectId, int scheduleId)
		{
			(new QuotasSchedule()).DeleteSchedule(projectId, scheduleId);

			// As in Put, notifies only after DeleteSchedule has returned.
			APIHelper.NotifyProjectSettings(CurrentIdentity.DirectoryServerClient, projectId);

			return Request.CreateResponse(HttpStatusCode.OK);
		}
	}
}
