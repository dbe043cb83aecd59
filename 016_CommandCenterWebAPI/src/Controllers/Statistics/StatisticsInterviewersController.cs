/*
 * Returns interviewer statistics from the working company's interviewer-type dashboard, including
 * its user-defined columns. It initializes the user's dashboard framework and finds the first
 * dashboard of type Interviewer for the company. It then loads that dashboard's data and column
 * definitions and converts the first data table using those columns. When no such dashboard
 * exists, the result is an empty page.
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

#endregion

namespace CommandCenter.WebAPI.Controllers.Statistics
{
    [ApiExplorerSettingsAttribute(IgnoreApi = true)]
    public class StatisticsInterviewersController : BaseApiController
    {
        [HttpResponseContentType(typeof(IEnumerable<StatisticsInterviewer>))]
        [AuthorizeSecurityRole(SecurityRole.Client)]

        public HttpResponseMessage Get(int? offset = null, int? limit = null, string sort = null, string search = null)
        {
            IEnumerable<StatisticsInterviewer> statisticsInterviewers = Enumerable.Empty<StatisticsInterviewer>();
            // Called on every request before the dashboard lookup; its return value is ignored.
            _ = DashboardManager.InitUserDashboardFramework(
                (int)CurrentIdentity.DirectoryServerClient.WorkingCompanyId, CurrentIdentity.DSUserId);

            TorriraDashboard dashboard = DashboardManager.GetDashboardList(
                (int)CurrentIdentity.DirectoryServerClient.WorkingCompanyId).FirstOrDefault(d => d.Type == DashboardType.Interviewer);

            if (dashboard != null)
            {
                // The named argument offset carries the caller's time zone, not a paging offset.
                // The Get method's offset parameter is applied later by DataTableHelper.
                DataSet dataSource = DashboardManager.GetDashboardData(
                    userId: CurrentIdentity.DSUserId,
                    dashboardId: dashboard.Id,
                    type: (int)dashboard.Type,
                    companyId: (int)CurrentIdentity.DirectoryServerClient.WorkingCompanyId,
                    offset: CurrentIdentity.TimeZone);

                // Column definitions are fetched with the trailing flag set to true and converted
                // to typed rows. The converter receives them as an array together with the data
                // table.
                IEnumerable<StatisticsInterviewerCustomColumn> customColumns
                    = DataTableConverter.Convert<StatisticsInterviewerCustomColumn>(
                        DashboardManager.GetDashboardColumns(
                            (int)CurrentIdentity.DirectoryServerClient.WorkingCompanyId, dashboard.Id, CurrentIdentity.DSUserId, true));

                if (dataSource != null && dataSource.Tables.Count > 0)
                {
                    statisticsInterviewers = StatisticsInterviewersConverter.Convert(
                        dataSource.Tables[0], customColumns.ToArray());
                }
            }

            DataTableResult<StatisticsInterviewer> result = DataTableHelper.GetDataTableResult(statisticsInterviewers, CurrentIdentity.Language, offset, limit, sort, search, UseCache: true);
            return Request.CreateResponse(result);
        }
    }
}
