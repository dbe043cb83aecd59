/*
 * Returns the project assignments of one interviewer to client callers that hold the
 * CAN_USE_CAPIDASHBOARD feature. The interviewer id goes to DashboardManager as a string together
 * with the caller's directory client. The first table is converted, and DataTableHelper applies
 * language, paging, sort and search.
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
    public class StatisticsInterviewerModulesController : BaseApiController
    {
        [HttpResponseContentType(typeof(IEnumerable<StatisticsModuleInterviewer>))]
        [AuthorizeFeature("CAN_USE_CAPIDASHBOARD")]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get(int interviewerId, int? offset = null, int? limit = null, string sort = null, string search = null)
        {
            IEnumerable<StatisticsModuleInterviewer> allInterviewerProjectAssignment = Enumerable.Empty<StatisticsModuleInterviewer>();
            var dataProjectAssignemnt = DashboardManager.GetDataProjectsAssignmentForAgents(interviewerId.ToString(), CurrentIdentity.DirectoryServerClient);

            // When there is no DataSet or it has no tables, the empty sequence is paged, so
            // missing data gives an empty page instead of an error.
            if (dataProjectAssignemnt != null && dataProjectAssignemnt.Tables.Count > 0)
            {
                allInterviewerProjectAssignment = StatisticsModuleInterviewersConverter.Convert(dataProjectAssignemnt.Tables[0]);
            }
            return Request.CreateResponse(DataTableHelper.GetDataTableResult(allInterviewerProjectAssignment, CurrentIdentity.Language, offset, limit, sort, search, UseCache: true));
        }
    }
}
