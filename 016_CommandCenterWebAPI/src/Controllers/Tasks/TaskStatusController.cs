/*
 * Returns with 200 OK, as a boolean, the IsTaskServerRunning flag from the shared DtsServiceHelper
 * instance.
 */
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using CommandCenter.WebAPI.Filters;
using Torrira.DTS;

namespace CommandCenter.WebAPI.Controllers.Tasks
{
    public class TaskStatusController : BaseApiController
    {
        /// <summary>
        /// Returns whether the task server is running.
        /// </summary>
        [HttpResponseContentType(typeof(bool))]
        public HttpResponseMessage Get(int projectId)
        {
            return Request.CreateResponse(HttpStatusCode.OK, DtsServiceHelper.Instance.IsTaskServerRunning);
        }
    }
}
