/*
 * Lists the task service's active tasks for the parent project of the given project, as paged
 * TaskLog rows. The project id is first mapped through GetInterviewerProjectId, and the tasks are
 * cast to TaskInfo and projected into TaskLog objects. DataTableHelper then applies offset, limit,
 * sort and search.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using CommandCenter.API.Definition;
using CommandCenter.WebAPI.Filters;
using Evsano.Framework.Security;
using Torrira.Resources.ResourceManager;
using Torrira.Task.BaseLib;
using Torrira.DTS;
using Torrira.Service;


namespace CommandCenter.WebAPI.Controllers.Tasks
{
    public class ActiveTasksController : BaseApiController
    {
        /// <summary>
        /// Returns currently active tasks
        /// </summary>
        [HttpResponseContentType(typeof(IEnumerable<API.Definition.TaskLog>))]        
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get(int projectId = 0, int? offset = null, int? limit = null, string sort = null, string search = null)
        {
            // projectId defaults to 0 when it is not supplied; the mapped id is cast to int for
            // the task service.
            var parentProjectId = CurrentIdentity.DirectoryServerClient.GetInterviewerProjectId(projectId);
            var activeTasks = DtsServiceHelper.Instance.GetActiveTasks((int)parentProjectId).Cast<TaskInfo>();
            // Select is deferred, so the translation and the two directory lookups per task run
            // only when the sequence is enumerated. Progress follows the same -99 and two-digit
            // rules as the single-task endpoint.
            var tasksResult = activeTasks.Select(t => new API.Definition.TaskLog
                {
                    Id = t.Id,
                    Progress = t.Progress == -99 ? InternationalService.Instance.RessourceManagerInstance.GetStringTranslated("##Global_Aborted##", CurrentIdentity.Language) : t.Progress.ToString("00") + "%",
                    Title = t.Name,
                    ProjectName = CurrentIdentity.DirectoryServerClient.GetProject(Convert.ToUInt32(t.ProjectId)).Name,
                    UserName = CurrentIdentity.DirectoryServerClient.GetUser(Convert.ToUInt32(t.UserId)).Name,
                    CreatedOn = t.CreatedOn,
                    TaskType = API.Enums.TaskLogTypes.Active // since this is an active task it's a dts task only
                });

            return Request.CreateResponse(DataTableHelper.GetDataTableResult(tasksResult, CurrentIdentity.Language, offset, limit, sort, search));
        }
    }
}
