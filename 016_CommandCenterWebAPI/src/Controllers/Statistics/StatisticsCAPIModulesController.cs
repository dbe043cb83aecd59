/*
 * Returns CAPI module rows to client callers that also hold the CAN_USE_CAPIDASHBOARD feature.
 * Project dashboard data is converted from its first table and paged through DataTableHelper. A
 * statistics refresh is then started for the modules on the returned page.
 */
#region Imports

using Evsano.Framework.Security;
using CommandCenter.API.Definition;
using CommandCenter.API.Definition.Statistics;
using CommandCenter.WebAPI.Converters;
using CommandCenter.WebAPI.Filters;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http.Description;
using Torrira.Business.Dashboard;

#endregion

namespace CommandCenter.WebAPI.Controllers.Statistics
{
    [ApiExplorerSettingsAttribute(IgnoreApi = true)]
    public class StatisticsCAPIModulesController : BaseApiController
    {
        [HttpResponseContentType(typeof(IEnumerable<StatisticsCAPIModule>))]
        [AuthorizeFeature("CAN_USE_CAPIDASHBOARD")]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get(int? offset = null, int? limit = null, string sort = null, string search = null)
        {
            IEnumerable<StatisticsCAPIModule> statisticsCapiModules = Enumerable.Empty<StatisticsCAPIModule>();
            var data = DashboardManager.GetDataForCapiProjectDashboard(CurrentIdentity.DirectoryServerClient, CurrentIdentity.TimeZone);

            if (data != null && data.Tables.Count > 0)
            {
                statisticsCapiModules = StatisticsCAPIModulesConverter.Convert(data.Tables[0]);
            }

            var result = DataTableHelper.GetDataTableResult(statisticsCapiModules, CurrentIdentity.Language, offset, limit, sort, search, UseCache: true);
            // Only the Ids in result.Data are refreshed, which is the page left after offset,
            // limit, sort and search. The call's return value is discarded, and the response does
            // not depend on it.
            _ = APIHelper.RefreshModulesStatistics(result.Data.Select(x => x.Id));

            return Request.CreateResponse(result);
        }
    }
}
