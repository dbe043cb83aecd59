/*
 * Lists the working company's open projects that the caller may read and marks the ones found in
 * the caller's visible-project dashboard filter. The company's top group must resolve to a nonzero
 * id, or the call returns 403. Projects are loaded recursively and kept only when the USM READ
 * check passes. The Project dashboard's first column value is then parsed as a filter id, and the
 * projects that filter returns get HasStrata set. DataTableHelper pages, sorts, searches and
 * filters the list.
 */
#region Imports

using Evsano.Framework.Security;
using CommandCenter.API.Definition;
using CommandCenter.API.Definition.Objects;
using CommandCenter.API.Definition.Projects;
using CommandCenter.WebAPI.Converters;
using CommandCenter.WebAPI.Filters;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http.Description;
using Torrira.Business.Dashboard;

#endregion

namespace CommandCenter.WebAPI.Controllers.Statistics
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class StatisticsQuotaProjectsController : BaseApiController
    {
        [HttpResponseContentType(typeof(IEnumerable<DashboardQuotaProject>))]
        [AuthorizeSecurityRole(SecurityRole.Client)]

        public HttpResponseMessage Get(int? status = null, int? offset = null, int? limit = null, string sort = null, string search = null, string filter = null)
        {
            int companyId = (int)CurrentIdentity.DirectoryServerClient.GetTopGroupWithKindForWorkingCompany((uint)PredefinedFilter.bw_FilterByWorkingCompany);

            if (companyId == 0)
                return Request.CreateResponse(HttpStatusCode.Forbidden);

            // Status maps to includeDeleted as follows: no status gives null, the Deleted status
            // gives true, and any other value gives false.
            bool? includeDeleted = null;

            if (status.HasValue)
                includeDeleted = status.Value == (int)ItemStatus.Deleted;

            IList<DashboardQuotaProject> allProjects = ProjectsConverter.ConvertToProjectDashboardQuota(
                CurrentIdentity.DirectoryServerClient.GetDataListFromItemID((uint)companyId, (uint)FilterType.FilterByWorkingCompany, (uint)ObjectProperty.OpenProjects, UseRecursivity: true, 0, string.Empty, includeDeleted).GetDataTable())
                .Where(p => SecurityHelper.HasUSMPermissionOnObject(CurrentIdentity, p.Id, "READ"))
                .ToList(); // LinQ use USM security to identify projects that user can see

            IList<TorriraDashboard> dashboardDefinitions = DashboardManager.GetDashboardList(CurrentIdentity.DSContextId);

            // If the context has no dashboard definitions, the framework is initialized for the
            // user and the list is read again.
            if (dashboardDefinitions == null || dashboardDefinitions.Count() == 0)
            {
                _ = DashboardManager.InitUserDashboardFramework(CurrentIdentity.DSContextId, CurrentIdentity.DSUserId);
                dashboardDefinitions = DashboardManager.GetDashboardList(CurrentIdentity.DSContextId);
            }

            // The dashboard id comes from the first definition of type Project in the list.
            DataSet filterVisibleProjects = DashboardManager.GetDashboardColumns(
                companyId: (int)CurrentIdentity.DirectoryServerClient.WorkingCompanyId,
                dashboardId: dashboardDefinitions.FirstOrDefault(x => x.Type == DashboardType.Project).Id,
                userId: CurrentIdentity.DSUserId);

            // The guard requires a first table with at least one row and one cell. Only the first
            // cell of the first row is read, and a value that does not parse as an int skips the
            // marking step.
            if (filterVisibleProjects != null && filterVisibleProjects.Tables.Count > 0 && filterVisibleProjects.Tables[0].Rows.Count > 0 && filterVisibleProjects.Tables[0].Rows[0].ItemArray.Count() > 0)
            {
                int filterId = 0;

                if (int.TryParse(filterVisibleProjects.Tables[0].Rows[0].ItemArray[0].ToString(), out filterId))
                {
                    DataSet filterProjects = DashboardManager.GetDashboardVisibleProjects(userId: CurrentIdentity.DSUserId, filterId: filterId);

                    if (allProjects.Any() && filterProjects.Tables != null && filterProjects.Tables.Count > 0)
                    {
                        // Each row's projectId marks every matching project. Projects absent from
                        // the filter keep the HasStrata value they had after conversion.
                        foreach (DataRow row in filterProjects.Tables[0].Rows)
                        {
                            allProjects.Where(x => x.Id == row.Field<int>("projectId")).ToList().ForEach(y =>
                            {
                                y.HasStrata = true;
                            });
                        }
                    }
                }
            }

            return Request.CreateResponse(DataTableHelper.GetDataTableResult(allProjects, CurrentIdentity.Language, offset, limit, sort, search, filter, true));
        }
    }
}
