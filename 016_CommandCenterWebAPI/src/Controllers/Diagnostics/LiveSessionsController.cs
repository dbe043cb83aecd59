/*
 * Returns active interviewing web sessions for the caller, gated by the Client role and the
 * CAN_USE_MONITORING feature and hidden from API documentation. An optional comma-separated
 * projectIds string narrows the request. The active session service returns a data set for the
 * caller's user name and context, and its first table is converted to LiveSession objects before
 * in-memory paging, sorting, search and filter.
 */
using CommandCenter.API.Definition.Statistics;
using CommandCenter.WebAPI.Converters;
using CommandCenter.WebAPI.Filters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http.Description;
using Torrira.Common.Logging;
using Torrira.Service;
using LiveSession = CommandCenter.API.Definition.Statistics.LiveSession;

namespace CommandCenter.WebAPI.Controllers.Diagnostics
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class LiveSessionsController : BaseApiController
    {
        [HttpResponseContentType(typeof(IEnumerable<LiveSession>))]
        [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
        [AuthorizeFeature("CAN_USE_MONITORING")]
        public HttpResponseMessage Get(string projectIds = null, int? offset = null, int? limit = null, string sort = null, string search = null, string filter = null)
        {
            VxLogger.Instance.LogDebug($"LiveSessionsController.Get Starting for user {CurrentIdentity.Context}/{CurrentIdentity.DirectoryServerClient.UserName} ({CurrentIdentity.DSUserId})");

            var listProjectIds = new List<int>();
            if(!string.IsNullOrWhiteSpace(projectIds))
            {
                int parsedId = 0;
                // Entries that do not parse as integers are dropped, so "12, x,7" gives [12, 7],
                // because int.TryParse accepts the leading space. The shared parsedId works
                // because Where and Select run in turn for each element during ToList.
                listProjectIds = projectIds.Split(',').Where(p => int.TryParse(p, out parsedId)).Select(p => parsedId).ToList();
            }


            VxLogger.Instance.LogDebug($"LiveSessionsController.Get Retrieving active sessions for user {CurrentIdentity.Context}/{CurrentIdentity.DirectoryServerClient.UserName} with {listProjectIds.Count()} specific projects");
            // An empty array is passed when no ids were given.
            var sessions = ActiveIntWebSessionsService.Instance.GetActiveIntWebSessionsServiceDataSet(CurrentIdentity.DirectoryServerClient.UserName, CurrentIdentity.Context, listProjectIds.ToArray());
            VxLogger.Instance.LogDebug($"LiveSessionsController.Get After retrieving active sessions for user {CurrentIdentity.Context}/{CurrentIdentity.DirectoryServerClient.UserName}");

            IEnumerable<LiveSession> liveSessions = Enumerable.Empty<LiveSession>();

            // A null data set or one without tables yields an empty list instead of an error.
            if (sessions != null && sessions.Tables.Count > 0)
            {
                liveSessions = LiveSessionsConverter.Convert(sessions.Tables[0], true);
            }

            VxLogger.Instance.LogDebug($"LiveSessionsController.Get Done for for user {CurrentIdentity.Context}/{CurrentIdentity.DirectoryServerClient.UserName}; sending HTTP response.");

            return Request.CreateResponse(liveSessions.GetDataTableResult(CurrentIdentity.Language, offset, limit, sort, search, filter));
        }
    }
}
