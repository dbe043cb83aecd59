/*
 * Returns the history of one task as paged TaskLog rows. The task id is parsed as a GUID, and the
 * history DataSet is fetched from the task service in the user's time zone. TasksHistoryConverter
 * converts its first table before DataTableHelper pages it.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using CommandCenter.WebAPI.Filters;
using Evsano.Framework.Security;
using CommandCenter.API.Definition;
using CommandCenter.WebAPI.Converters;
using Torrira.Service;
using Torrira.Task.BaseLib;
using Torrira.Resources.ResourceManager;

namespace CommandCenter.WebAPI.Controllers.Tasks
{
    public class TaskLogsController : BaseApiController
    {
        /// <summary>
        /// Returns tasks for a project.
        /// </summary>
        /// 
        /// <example>
        /// HTTP Request
        /// <code>
        /// GET /api/projects/{projectId}/taskHistory/{taskId}?status=1&offset=0&amp;limit=20
        /// </code>
        /// </example>
        [HttpResponseContentType(typeof(IEnumerable<API.Definition.TaskLog>))]        
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get(int projectId, string taskId, int? status = null, int? offset = null, int? limit = null, string sort = null, string search = null)
        {
            // Stays null when taskId is not a valid GUID or the service returns no tables, and is
            // then passed to GetDataTableResult as null.
            IEnumerable<API.Definition.TaskLog> results = null;
            Guid taskGuidId;
            if (Guid.TryParse(taskId, out taskGuidId))
            {
                var dataset = DtsServiceHelper.Instance.GetTaskHistoryByReferenceId(taskGuidId, CurrentIdentity.TimeZone);
                // These checks cover a null DataSet and one with no tables before Tables[0] is
                // read.
                if (dataset != null && dataset.Tables != null && dataset.Tables.Count > 0)
                {
                    results = TasksHistoryConverter.Convert(dataset.Tables[0], CurrentIdentity.Language, CurrentIdentity.DirectoryServerClient);
                }
            }
            return Request.CreateResponse(DataTableHelper.GetDataTableResult(results, CurrentIdentity.Language, offset, limit, sort, search));
        }
    }
}
