/*
 * Returns per-server, per-project interviewing web statistics for a web space or a project, hidden
 * from API documentation. A project id is translated to its interviewer project id, at least one
 * usable id must be given, and the caller needs the matching USM permissions. After the 'period'
 * date window is set, the first table of the project statistics data set is mapped row by row to
 * ServerStatistics objects, which are then paged, sorted and filtered in memory.
 */
using CommandCenter.WebAPI.Filters;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using Evsano.Framework.Security;
using Torrira.Data;
using CommandCenter.API.Definition.Projects;
using Torrira.Service;
using CommandCenter.WebAPI.Extensions;
using CommandCenter.WebAPI.Helpers;
using Torrira.Common.Data;
using DirectoryServer;
using CommandCenter.API.Enums;
using Torrira.Data.ReportGenerator;

namespace CommandCenter.WebAPI.Controllers.Diagnostics
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class ServerStatisticsController : BaseApiController
    {
        [HttpResponseContentType(typeof(IEnumerable<ServerStatistics>))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get(int webSpaceId = 0, int projectId = 0, int? offset = null, int? limit = null, string sort = null, string search = null, string qfilter = null, string filter = null)
        {
            int iProjectId = 0;

            if (projectId > 0)
            {
                // The statistics are queried by interviewer project id, while the permission check
                // below uses the caller's projectId.
                iProjectId = (int)CurrentIdentity.DirectoryServerClient.GetInterviewerProjectId(projectId);
            }

            // Validate that at least one id was provided!
            if (webSpaceId == 0 && iProjectId == 0)
            {
                // Returned when no web space id is given and the project id is 0, negative or maps
                // to 0.
                return Request.CreateResponse(HttpStatusCode.NotFound);
            }

            // Verify that the caller has the permission
            // First we check against the web store (USMPermissions of a web store item)
            // If not, then against the project (USMPermissions of a project)
            if ((webSpaceId > 0 && !SecurityHelper.HasUSMPermissionOnObject(CurrentIdentity, webSpaceId, "STORE_VIEW_LOG"))
                || (projectId > 0 && !SecurityHelper.HasUSMPermissionOnObject(CurrentIdentity, projectId, "USE_INTWEBPROJECTLOGS")))
            {
                // The web store permission is required whenever webSpaceId is given, and the
                // project permission whenever projectId is given.
                return Request.CreateResponse(HttpStatusCode.Forbidden);
            }

            
            DateTime fromDate, toDate;
            var quickFilter = DataTableHelper.ParseQuickFilter(qfilter, CurrentIdentity.Language);
            quickFilter.GetDateInterval("period", out fromDate, out toDate);

           // GetProjectStatistics runs here, but the row projection is deferred until
           // GetDataTableResult enumerates it. Each counter is read as a non-nullable int, so a
           // NULL in any of those columns throws during that enumeration.
           IEnumerable<ServerStatistics>stats = IntWebServerStatistics.GetProjectStatistics(0, webSpaceId, iProjectId, fromDate, toDate).Tables[0].Rows.OfType<DataRow>().Select(row => new ServerStatistics
            {
                Name = row.Field<string>("ServerName"),
                ProjectName = row.Field<string>("ProjectName"),
                AvgResponseTime = row.Field<int>("avgResponseTime"),
                MaxResponseTime = row.Field<int>("maxResponseTime"),
                MaxConcurrentConnections = row.Field<int>("maxConcurrentConnections"),
                RequestCount = row.Field<int>("requestCount"),
                ConnectionCount = row.Field<int>("connectionCount"),
                AbnormalDisconnectionCount = row.Field<int>("abnormalDisconnectionCount"),
                RejectedConnectionCount = row.Field<int>("rejectedConnectionCount"),
                ErrorCount = row.Field<int>("errorCount")
            });

            // Offset and limit apply only to rows already fetched.
            return Request.CreateResponse(stats.GetDataTableResult(CurrentIdentity.Language, offset, limit, sort, search, filter)); ;
        }
               
    }
}
