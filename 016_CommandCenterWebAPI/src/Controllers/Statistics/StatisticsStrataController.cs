/*
 * Lists a project's exportable strata and flags the ones shown on the user's dashboard. The
 * project id is first mapped to an interviewer project id, and a result of zero returns 404. A
 * SqlException while filling the strata also returns 404. If the user has a dashboard column id,
 * the first cell of each row from the visible-strata query is collected. Each stratum's
 * IsOnDashboard is then set by whether its Position is in that collection.
 */
#region Imports

using Evsano.Framework.Security;
using CommandCenter.API.Definition;
using CommandCenter.API.Definition.Quotas;
using CommandCenter.WebAPI.Converters;
using CommandCenter.WebAPI.Filters;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http.Description;
using Torrira.Business.Dashboard;
using Torrira.Data;

#endregion

namespace CommandCenter.WebAPI.Controllers.Statistics
{
    [ApiExplorerSettingsAttribute(IgnoreApi = true)]

    public class StatisticsStrataController : BaseApiController
    {
        private const string tableNameStratum = "Stratum";
        [HttpResponseContentType(typeof(IEnumerable<Stratum>))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get(int projectId, int? offset = null, int? limit = null, string sort = null, string search = null, string filter = null)
        {
            uint inteviewerId = CurrentIdentity.DirectoryServerClient.GetInterviewerProjectId(projectId);

            if (inteviewerId == 0)
                return Request.CreateResponse(HttpStatusCode.NotFound);

            List<Stratum> strata = new List<Stratum>();
            QuotasDefinition quotas = new QuotasDefinition();
            DataSet availableStrata = new DataSet();

            try
            {
                // The fill writes into availableStrata under tableNameStratum, and a SqlException
                // is answered with 404 rather than propagating.
                quotas.FillExportableStratum(inteviewerId, availableStrata, tableNameStratum);
            }
            catch (SqlException)
            {
                return Request.CreateResponse(HttpStatusCode.NotFound);
            }

            if (availableStrata != null && availableStrata.Tables.Count > 0)
            {
                strata = StrataConverter.Convert(availableStrata.Tables[0]).ToList();
            }

            // Set visible strata for dashboard
            int? selectedStrataFilterId = DashboardManager.GetDashboardColumnId(CurrentIdentity.DSContextId, (int)CurrentIdentity.DirectoryServerClient.WorkingCompanyId, CurrentIdentity.DSUserId);

            if (selectedStrataFilterId.HasValue)
            {
                DataSet dashProject = quotas.GetProjectVisibleStrats(projectId, CurrentIdentity.DSUserId, selectedStrataFilterId.Value);

                if (dashProject != null && dashProject.Tables.Count > 0 && dashProject.Tables[0].Rows.Count > 0)
                {
                    List<int> visibleProjectIds = new List<int>();

                    foreach (DataRow row in dashProject.Tables[0].Rows)
                    {
                        // The first cell is cast directly to int, so it must hold a boxed int.
                        int selectedProjectId = (int)row.ItemArray[0];
                        visibleProjectIds.Add(selectedProjectId);
                    }

                    // The values are compared with each stratum's Position. For example, the
                    // values {1, 3} flag the strata at positions 1 and 3 and clear all others.
                    // When either list is empty, IsOnDashboard keeps the value it had after
                    // conversion.
                    if (strata.Any() && visibleProjectIds.Any())
                    {
                        foreach (var availProject in strata)
                        {
                            availProject.IsOnDashboard = visibleProjectIds.Contains(availProject.Position);
                        }
                    }
                }
            }

            return Request.CreateResponse(DataTableHelper.GetDataTableResult(strata, CurrentIdentity.Language, offset, limit, sort, search, filter, true));
        }
    }
}
