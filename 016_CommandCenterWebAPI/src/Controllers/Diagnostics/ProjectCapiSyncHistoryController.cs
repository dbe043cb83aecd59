/*
 * Serves one project's synchronization history and clears it. Get loads the project's log entries
 * of quota type, converts the first table, narrows the results by an optional quick-filter date
 * range, and passes the rest to DataTableHelper for grid search, sort and paging. Delete removes
 * all logs for the project.
 */
using Evsano.Framework.Security;
using CommandCenter.API.Definition.Projects;
using CommandCenter.WebAPI.Converters;
using CommandCenter.WebAPI.Filters;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Torrira.Business.Dashboard;

namespace CommandCenter.WebAPI.Controllers.Diagnostics
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class ProjectCapiSyncHistoryController : BaseApiController
    {
        [HttpResponseContentType(typeof(IEnumerable<CAPISyncHistory>))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get(int projectId, int? offset = null, int? limit = null, string sort = null, string search = null, string qfilter = null, string filter = null)
        {
            var dsSynchLogs = DashboardManager.GetGlobalSyncLogsByProject(projectId, DashboardManager.LogObjectType.Quota, this.CurrentIdentity.TimeZone);
            IEnumerable<CAPISyncHistory> gridResult = Enumerable.Empty<CAPISyncHistory>();

            // A null DataSet, or one without tables, leaves the empty sequence in place.
            if (dsSynchLogs != null && dsSynchLogs.Tables.Count > 0)
            {
                gridResult = CAPISyncHistoryConverters.Convert(dsSynchLogs.Tables[0]);
            }

            if (!string.IsNullOrWhiteSpace(qfilter))
            {
                var quickFilter = DataTableHelper.ParseQuickFilter(qfilter, CurrentIdentity.Language);
                // The "period" interval bounds StartDate inclusively at both ends, so an entry
                // starting exactly at fromDate or toDate is kept. Without a quick filter, no date
                // narrowing happens.
                quickFilter.GetDateInterval("period", out var fromDate, out var toDate);
                gridResult = gridResult.Where(x => x.StartDate >= fromDate && x.StartDate <= toDate);
            }

            return Request.CreateResponse(DataTableHelper.GetDataTableResult(gridResult, this.CurrentIdentity.Language, offset, limit, sort, search, filter, true));
        }

        /// <summary>
        /// Returns OK after the clear call. An exception thrown by the clear propagates instead.
        /// </summary>
        public HttpResponseMessage Delete(int projectId)
        {
            DashboardManager.ClearSynchLogsByProject(projectId);
            return Request.CreateResponse(HttpStatusCode.OK);
        }
    }
}
