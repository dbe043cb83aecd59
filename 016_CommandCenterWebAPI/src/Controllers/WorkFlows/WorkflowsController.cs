/*
 * Lists workflows in pageable form and deletes workflows in bulk. Listing is open to
 * administrators and to holders of CAN_ASSIGN_WORKFLOW. Deletion requires the CAN_EDIT_WORKFLOW
 * feature.
 */
using CommandCenter.WebAPI.Filters;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace CommandCenter.WebAPI.Controllers.WorkFlows
{
    public class WorkFlowsController : BaseApiController
    {
        /// <summary>
        /// Retrieve Workflows
        /// </summary>
        [HttpResponseContentType(typeof(IEnumerable<Torrira.Data.WorkflowEntity>))]
        [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
        public System.Net.Http.HttpResponseMessage Get(int? offset = null, int? limit = null, string sort = null, string search = null, string filter = null)
        {
            // This check runs inside the action rather than as a filter attribute, so a caller who
            // fails it gets 403 with no body.
            if (!(CurrentIdentity.DirectoryServerClient.IsUserAdministrator ||
                 SecurityHelper.HasPermissionOnFeature(CurrentIdentity, Torrira.Data.CCWFeature.CAN_ASSIGN_WORKFLOW) ||
                 SecurityHelper.HasPermissionOnFeature(CurrentIdentity, Torrira.Data.CCWFeature.CAN_ASSIGN_WORKFLOW)))
            {
                return this.Request.CreateResponse(HttpStatusCode.Forbidden);
            }

            var workflows = Torrira.Data.WorkFlowHelper.GetWorkflows(CurrentIdentity.DirectoryServerClient);
            // The full workflow list is passed to DataTableHelper together with the caller's
            // language and the paging, sort, search and filter arguments.
            return Request.CreateResponse(DataTableHelper.GetDataTableResult(workflows, CurrentIdentity.Language, offset, limit, sort, search, filter, true));
        }

        [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
        [AuthorizeFeature(Torrira.Data.CCWFeature.CAN_EDIT_WORKFLOW)]
        public HttpResponseMessage Patch([FromBody()] int[] workflowIds)
        {
            // The ids come from the request body, and the helper's status code becomes the
            // response status.
            var Status = Torrira.Data.WorkFlowHelper.DeleteWorkflows(CurrentIdentity.DirectoryServerClient, workflowIds);

            return Request.CreateResponse(Status);
        }

    }
}
