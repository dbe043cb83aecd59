/*
 * Lists synchronization log summaries for the caller's context as a grid. Get loads the logs,
 * converts the first table into DTOs, and hands them to DataTableHelper for search, filter, sort
 * and paging.
 */
using Evsano.Framework.Security;
using CommandCenter.API.Definition.Common;
using CommandCenter.API.Definition.Projects;
using CommandCenter.WebAPI.Converters.Diagnostics;
using CommandCenter.WebAPI.Filters;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using Torrira.Business.Dashboard;


namespace CommandCenter.WebAPI.Controllers.Diagnostics
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class CapiSyncLogsController : BaseApiController
    {
        [HttpResponseContentType(typeof(IEnumerable<StatisticsSynchronizationLogDTO>))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get(int? offset = null, int? limit = null, string sort = null, string search = null, string filter = null)
        {
            // The context id is cast to uint for the lookup. If the DataSet has no tables, the
            // grid receives an empty sequence.
            var dsSynchLogs = DashboardManager.GetGlobalSyncLogs((uint)CurrentIdentity.DSContextId, this.CurrentIdentity.TimeZone);
            IEnumerable<StatisticsSynchronizationLogDTO> gridResult = dsSynchLogs.Tables.Count > 0 ? CAPISyncLogsConverters.Convert(dsSynchLogs.Tables[0]) : Enumerable.Empty<StatisticsSynchronizationLogDTO>();

            return Request.CreateResponse(DataTableHelper.GetDataTableResult(gridResult, this.CurrentIdentity.Language, offset, limit, sort, search, filter, true));
        }
    }
}
