/*
 * Returns the custom columns of the interviewer dashboard for the current user's working company,
 * with optional paging, sorting and searching through the shared data-table helper. The user's
 * dashboard framework is initialized first, and then the first dashboard of Interviewer type is
 * looked up. If there is none, an empty list is returned.
 */
using CommandCenter.API.Definition.Statistics;
using CommandCenter.WebAPI.Converters;
using CommandCenter.WebAPI.Filters;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using Torrira.Business.Dashboard;

namespace CommandCenter.WebAPI.Controllers.Statistics
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class StatisticsInterviewerCustomColumnsController : BaseApiController
    {
        [HttpResponseContentType(typeof(IEnumerable<StatisticsInterviewerCustomColumn>))]
        [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
        public HttpResponseMessage Get(int? offset = null, int? limit = null, string sort = null, string search = null)
        {
            IEnumerable<StatisticsInterviewerCustomColumn> customColumns = new StatisticsInterviewerCustomColumn[] { };

            DashboardManager.InitUserDashboardFramework((int)CurrentIdentity.DirectoryServerClient.WorkingCompanyId, CurrentIdentity.DSUserId);
            var interviewerDashboard = DashboardManager.GetDashboardList((int)CurrentIdentity.DirectoryServerClient.WorkingCompanyId).FirstOrDefault(d => d.Type == DashboardType.Interviewer);

            if (interviewerDashboard != null)
            {
                // The dashboard columns for the current user come back as a data table, and the
                // converter maps them into column models.
                customColumns = DataTableConverter.Convert<StatisticsInterviewerCustomColumn>(DashboardManager.GetDashboardColumns((int)CurrentIdentity.DirectoryServerClient.WorkingCompanyId, interviewerDashboard.Id, CurrentIdentity.DSUserId, true));
                // Columns are grouped by Name and the first of each group is kept, so a duplicated
                // name appears once. ToArray materializes the result, so the Value changes in the
                // loop below remain on the objects that are returned.
                customColumns = customColumns.GroupBy(x => x.Name).Select(y => y.FirstOrDefault()).ToArray();

                //Prepare query parameters for Dashboard translations
                foreach (var column in customColumns)
                {
                    // Each column's Value is replaced in place with what the query builder
                    // extracts from its SQL parameters.
                    column.Value = DashboardQueryBuilder.GetVariablesFromSqlParameters(column.Value);
                }
            }

            return Request.CreateResponse(DataTableHelper.GetDataTableResult(customColumns, CurrentIdentity.Language, offset, limit, sort, search, null, true));
        }
    }
}
