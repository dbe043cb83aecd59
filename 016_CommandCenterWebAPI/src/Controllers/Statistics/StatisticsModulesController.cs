/*
 * Returns project statistics for the modules in the caller's dashboard-by-project data. The
 * DataSet is filled with recursion on and permission filtering off, and its first table is
 * converted using the directory client. DataTableHelper then pages, sorts and searches the rows.
 * This class has no ApiExplorerSettings attribute, unlike its sibling controllers.
 */
#region Imports

using Evsano.Framework.Security;
using CommandCenter.API.Definition;
using CommandCenter.API.Definition.Statistics;
using CommandCenter.WebAPI.Converters;
using CommandCenter.WebAPI.Filters;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Web.Http.Description;
using Torrira.Data;

#endregion

namespace CommandCenter.WebAPI.Controllers.Statistics
{
    public class StatisticsModulesController : BaseApiController
    {
        [HttpResponseContentType(typeof(IEnumerable<StatisticsModule>))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get(int? offset = null, int? limit = null, string sort = null, string search = null)
        {
            IEnumerable<StatisticsModule> statisticsModules = Enumerable.Empty<StatisticsModule>();
            DataSet dashboardByProjects = new DataSet();
            // UsePermissions is false here, whereas the CATI modules endpoint fills the same table
            // with permissions on.
            DashboardByProjects.Fill(dashboardByProjects, "DashboardByProject", CurrentIdentity.DirectoryServerClient, CurrentIdentity.TimeZone, UseRecursivity: true, UsePermissions: false);

            if (dashboardByProjects != null && dashboardByProjects.Tables.Count > 0)
            {
                statisticsModules = StatisticsModulesConverter.Convert(dashboardByProjects.Tables[0], CurrentIdentity.DirectoryServerClient);
            }

            DataTableResult<StatisticsModule> result = DataTableHelper.GetDataTableResult(statisticsModules, CurrentIdentity.Language, offset, limit, sort, search, UseCache: true);
            return Request.CreateResponse(result);
        }
    }
}
