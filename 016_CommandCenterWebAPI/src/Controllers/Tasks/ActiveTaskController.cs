/*
 * Reports one running task from the task service as a TaskLog, and lets a client abort a task. Get
 * adds to the TaskInfo a translated or formatted progress value, plus the project and user names
 * looked up in the directory server. Put only forwards the id to AbortTask and echoes the
 * submitted body.
 */
using System;
using System.Linq;
using System.Net;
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
    public class ActiveTaskController : BaseApiController
    {
        /// <summary>
        /// Returns specified task
        /// </summary>
        /// 
        /// <example>
        /// HTTP Request
        /// <code>
        /// GET /api/projects/{projectId}/task/status/{taskId}
        /// </code>
        /// </example>
        /// 
        /// <example>
        /// Input Parameter
        /// <code>
        /// {
        ///  "projectId": 1,
        ///  "ressourceId": "e4fdf9ed-2be9-4dc0-afdc-69fa69123040"
        ///}
        /// </code>
        /// </example>       
        [HttpResponseContentType(typeof(API.Definition.TaskLog))]
        public HttpResponseMessage Get(int projectId, Guid taskId)
        {
            TaskInfo task = DtsServiceHelper.Instance.GetTaskInfo(taskId.ToString());
            ResourceManager ressourceManager = InternationalService.Instance.RessourceManagerInstance;

            // A progress of -99 is shown as the translated aborted label. Any other value is
            // formatted with at least two digits and a percent sign, e.g. 7 gives "07%" and 100
            // gives "100%". Project and user ids are converted to uint for the directory lookups.
            var taskResult = new API.Definition.TaskLog
            {
                Id = task.Id,
                Progress = task.Progress == -99 ? ressourceManager.GetStringTranslated("##Global_Aborted##", CurrentIdentity.Language) : string.Concat(task.Progress.ToString("00"), "%"),
                Title = task.Name,
                ProjectName = CurrentIdentity.DirectoryServerClient.GetProject(Convert.ToUInt32(task.ProjectId)).Name,
                UserName = CurrentIdentity.DirectoryServerClient.GetUser(Convert.ToUInt32(task.UserId)).Name,
                CreatedOn = task.CreatedOn,
                TaskType = API.Enums.TaskLogTypes.Active // since this is an active task it's a dts task only
            };

            return Request.CreateResponse(HttpStatusCode.OK, taskResult);
        }

        [HttpResponseContentType(typeof(API.Definition.TaskLog))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Put(int projectId, string taskId, API.Definition.TaskLog task)
        {
            // The submitted TaskLog is echoed back with 200 OK after the abort request is sent.
            DtsServiceHelper.Instance.AbortTask(taskId);
            return Request.CreateResponse(HttpStatusCode.OK, task);
        }
    }
}
