/*
 * Lists a project's quota schedules and creates new ones. Get reads the schedules in the caller's
 * time zone, converts the first table and lets DataTableHelper page, sort and filter them. Post
 * converts the body to the data-layer form, inserts it with the caller's user id and time zone,
 * and notifies project settings. It answers 201 with a Location header.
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
	public class ProjectSchedulesController : BaseApiController
	{
		[HttpResponseContentType(typeof(IEnumerable<Schedule>))]
		[AuthorizeSecurityRole(SecurityRole.Client)]
		[AuthorizeObject("projectId", "USE_QUOTA_DEF")]
		public HttpResponseMessage Get(int projectId, int? offset = null, int? limit = null, string sort = null, string search = null)
		{
			DataSet ds = (new QuotasSchedule()).GetSchedules(projectId, CurrentIdentity.TimeZone);

			// A DataSet without tables yields an empty sequence instead of an exception.
			var schedules = ds.Tables.Count > 0 ? ScheduleConverter.Convert(ds.Tables[0]) : Enumerable.Empty<Schedule>();

			return Request.CreateResponse(DataTableHelper.GetDataTableResult(schedules, CurrentIdentity.Language, offset, limit, sort, search));
		}

		[AuthorizeSecurityRole(SecurityRole.Client)]
		[AuthorizeObject("projectId", "USE_QUOTA_DEF")]
		public HttpResponseMessage Post(int projectId, [FromBody] Schedule schedule)
		{
			int scheduleId = (new QuotasSchedule()).InsertSchedule(projectId, CurrentIdentity.DSUserId, CurrentIdentity.TimeZone, ScheduleConverter.Convert(schedule));

			APIHelper.NotifyProjectSettings(CurrentIdentity.DirectoryServerClient, projectId);

			// The 201 body echoes the schedule object exactly as it was posted.
			var response = Request.CreateResponse(HttpStatusCode.Created, schedule);
			// The link comes from the "ProjectSchedulesApi" route filled only with projectId. It
			// is then resolved against the request URI so the Location header is absolute.
			string link = Url.Link("ProjectSchedulesApi", new { projectId  = projectId });
			response.Headers.Location = new System.Uri(Request.RequestUri, link);
			return response;
		}
	}
}
