/*
 * Serves the agents assigned to the requested modules as one table result. It maps the dashboard
 * data set row by row into ProjectAssignedAgents records. It then hands them to the shared table
 * helper with the caller's offset, limit, sort and search values.
 */
using CommandCenter.API.Definition;
using CommandCenter.API.Definition.Projects;
using CommandCenter.API.Definition.Security;
using CommandCenter.WebAPI.Converters;
using CommandCenter.WebAPI.Filters;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using Torrira.Business.Dashboard;
using Evsano.Framework.Security;

namespace CommandCenter.WebAPI.Controllers.Diagnostics
{

    /// <summary>
    /// IgnoreApi keeps this controller out of the Web API description that ApiExplorer builds.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class CapiInterviewersController : BaseApiController
    {
        [HttpResponseContentType(typeof(IEnumerable<StatisticsSynchronizationLogDTO>))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get(string modules, int? offset = null,
        int? limit = null, string sort = null,
        string search = null)
        {

            // The modules string is passed through as is. A null data set is treated below as no
            // assignments rather than an error.
            DataSet logs = DashboardManager.GetDataAgentsAssignmentForProjects(modules);
            // The projection is lazy, so rows are converted only when the helper enumerates them.
            // AgentId and ModuleId are read by position (columns 0 and 3), so the column order of
            // the data set matters; the string fields are read by name.
            IEnumerable<ProjectAssignedAgents> agentsCollection = logs == null ?
                Enumerable.Empty<ProjectAssignedAgents>() :
                logs.Tables[0].Rows.Cast<DataRow>().Select(row => new ProjectAssignedAgents()
                {
                    AgentId = Convert.ToInt32(row.ItemArray[0]),
                    AgentName = row.Field<string>("AgentName"),
                    ProjectName = row.Field<string>("ProjectName"),
                    ModuleId = Convert.ToInt32(row.ItemArray[3]),
                    ModuleName = row.Field<string>("ModuleName"),
                });
            // The current user's language goes to the helper along with the query options.
            return Request.CreateResponse(DataTableHelper.GetDataTableResult(agentsCollection,
                CurrentIdentity.Language, offset, limit, sort, search));
        }
    }
}
