/*
 * Lists the CATI modules the caller can see, filtered by status. It collects the IDs of group
 * items under the working company's top group that match the authorization and module group kinds.
 * It then fills dashboard-by-project data with recursion and permissions on, converts the first
 * table, and keeps only modules whose Id is among those IDs. DataTableHelper builds the page, and
 * running modules on that page get a statistics refresh.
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
using Torrira.Business.Dashboard;
using Torrira.Data;

#endregion

namespace CommandCenter.WebAPI.Controllers.Statistics
{
    [ApiExplorerSettingsAttribute(IgnoreApi = true)]
    public class StatisticsCATIModulesController : BaseApiController
    {
        [HttpResponseContentType(typeof(IEnumerable<StatisticsModule>))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get(int status = 0, int? offset = null, int? limit = null, string sort = null, string search = null)
        {
            IEnumerable<StatisticsModule> statisticsModules = Enumerable.Empty<StatisticsModule>();
            int topGroupId = (int)CurrentIdentity.DirectoryServerClient.GetTopGroupWithKindForWorkingCompany((uint)PredefinedFilter.bw_FilterByWorkingCompany);
            uint[] groupKindCategory = new uint[] { (uint)uSyGroupKinds.usy_gk_authorization };
            uint groupKindCategoryProject = (uint)uSyGroupKinds.usy_gk_module;
            uint[] groupKindCategoryInterviewMethod = new uint[] { (uint)uSyGroupKinds.usy_gk_authorization };
            var allCATIProjects = CurrentIdentity.DirectoryServerClient.GetGroupListItemDescByAdvanced((uint)topGroupId, groupKindCategory, groupKindCategoryProject, groupKindCategoryInterviewMethod);

            DataSet dashboardByProjects = new DataSet();
            DashboardByProjects.Fill(dashboardByProjects, "DashboardByProject", CurrentIdentity.DirectoryServerClient, CurrentIdentity.TimeZone, UseRecursivity: true, UsePermissions: true);

            if (dashboardByProjects != null && dashboardByProjects.Tables.Count > 0)
            {
                // The ID column is read as uint and cast to int so it can be compared with module
                // Ids. The query is deferred, so Count and every Contains call enumerate it again.
                IEnumerable<int> catiIds = allCATIProjects.GetDataTable().AsEnumerable().Select(r => (int)r.Field<uint>("ID"));

                if (catiIds != null && catiIds.Count() > 0)
                {
                    // A positive status keeps only modules with exactly that status. The default
                    // of 0 keeps every module whose status is not 0, and a negative status matches
                    // nothing. For example, status=0 keeps modules with status 1 or 3 but drops
                    // those with 0.
                    statisticsModules = StatisticsModulesConverter.Convert(dashboardByProjects.Tables[0], CurrentIdentity.DirectoryServerClient).Where(m => catiIds.Contains(m.Id) && ((status > 0 && m.Status == status) || (status == 0 && m.Status != 0)));
                }
            }

            var result = DataTableHelper.GetDataTableResult(statisticsModules, CurrentIdentity.Language, offset, limit, sort, search, UseCache: true);
            // Only rows on the page whose status is ItemStatus.Running are passed to the refresh.
            _ = APIHelper.RefreshModulesStatistics(result.Data.Where(x => x.Status == (int)ItemStatus.Running).Select(x => x.Id));
            return Request.CreateResponse(result);
        }

    }
}
