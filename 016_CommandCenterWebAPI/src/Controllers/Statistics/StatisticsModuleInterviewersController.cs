/*
 * Returns the interviewers assigned to one module to client callers that hold the
 * CAN_USE_CAPIDASHBOARD feature. Assignment data is requested by the module id as a string and its
 * first table is converted. DataTableHelper pages, sorts and searches the rows in the caller's
 * language.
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
    public class StatisticsModuleInterviewersController : BaseApiController
    {
        [HttpResponseContentType(typeof(IEnumerable<StatisticsModuleInterviewer>))]
        [AuthorizeFeature("CAN_USE_CAPIDASHBOARD")]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get(int moduleId, int? offset = null, int? limit = null, string sort = null, string search = null)
        {
            IEnumerable<StatisticsModuleInterviewer> statisticsModuleInterviewers = Enumerable.Empty<StatisticsModuleInterviewer>();
            // Unlike the interviewer-to-projects lookup, this call receives only the module id and
            // no directory client.
            var allInterviewerProjectAssignment = DashboardManager.GetDataAgentsAssignmentForProjects(moduleId.ToString());

            // Missing data or a DataSet without tables yields an empty page.
            if (allInterviewerProjectAssignment != null && allInterviewerProjectAssignment.Tables.Count > 0)
            {
                statisticsModuleInterviewers = StatisticsModuleInterviewersConverter.Convert(allInterviewerProjectAssignment.Tables[0]);
            }
            return Request.CreateResponse(DataTableHelper.GetDataTableResult(statisticsModuleInterviewers, CurrentIdentity.Language, offset, limit, sort, search, UseCache: true));
        }
    }
}
