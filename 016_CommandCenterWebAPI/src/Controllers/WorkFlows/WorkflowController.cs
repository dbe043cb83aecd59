/*
 * Reads and updates a single workflow through WorkFlowHelper. Both actions require the Client role
 * and the CAN_EDIT_WORKFLOW feature.
 */
using CommandCenter.WebAPI.Filters;
using System.Collections.Generic;
using System.Net;
using System.Net.Http.Headers;
using System.Net.Http;
using System.Web.Http;

namespace CommandCenter.WebAPI.Controllers.Workflows
{
    public class WorkflowController : BaseApiController
    {
        [HttpResponseContentType(typeof(IEnumerable<Torrira.Data.WorkflowEntity>))]
        [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
        [AuthorizeFeature(Torrira.Data.CCWFeature.CAN_EDIT_WORKFLOW)]
        public HttpResponseMessage Get(int workflowId, int? offset = null, int? limit = null, string sort = null, string search = null, string filter = null)
        {
            // The helper's result is returned as the body without further shaping.
            var workflow = Torrira.Data.WorkFlowHelper.GetWorkflow(CurrentIdentity.DirectoryServerClient, workflowId);

            return Request.CreateResponse(HttpStatusCode.OK, workflow);
        }

        [HttpResponseContentType(typeof(Torrira.Data.WorkflowEntity))]
        [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
        [AuthorizeFeature(Torrira.Data.CCWFeature.CAN_EDIT_WORKFLOW)]
        public HttpResponseMessage Put(int workflowId, Torrira.Data.EditWorkflowEntity workflow)
        {
            // The helper chooses the status code, and it becomes the response status with no body.
            var statusCode = Torrira.Data.WorkFlowHelper.UpdateWorkflow(CurrentIdentity.DirectoryServerClient, workflowId, workflow);
            HttpResponseMessage res = this.Request.CreateResponse(statusCode);

            // Conflict is reported as a duplicate name, and the reason phrase includes the
            // submitted workflow.Name.
            if (statusCode == HttpStatusCode.Conflict)
            {
                res.ReasonPhrase = string.Format("This name ({0}) already exist.  Please choose a different name", workflow.Name);
            }

            return res;
        }

    }
}
