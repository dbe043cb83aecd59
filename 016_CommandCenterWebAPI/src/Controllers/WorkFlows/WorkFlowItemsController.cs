/*
 * Returns the items of one workflow as a paged, sortable, searchable and filterable list. Callers
 * need the client role and the CAN_EDIT_WORKFLOW feature.
 */
using System.Collections.Generic;
using System.Net.Http;
using CommandCenter.WebAPI.Filters;
using Torrira.Data;
using Evsano.Framework.Security;

namespace CommandCenter.WebAPI.Controllers.WorkFlows
{
    [AuthorizeSecurityRole(SecurityRole.Client)]
    [HttpResponseContentType(typeof(IEnumerable<WorkflowItemEntity>))]
    public class WorkFlowItemsController : BaseApiController
    {
        [AuthorizeFeature("CAN_EDIT_WORKFLOW")]
        public HttpResponseMessage Get(int workflowId, int? offset = null, int? limit = null, string sort = null, string search = null, string filter = null)
        {
            // A workflowId of 0 returns an empty list through the same helper, so the response has
            // the same shape without querying any items.
            if (workflowId == 0)
            {
                List<WorkflowItemEntity> list = new List<WorkflowItemEntity>();
                return Request.CreateResponse(DataTableHelper.GetDataTableResult(list, CurrentIdentity.Language, offset, limit, sort, search, filter));
            }
            // Items are fetched through WorkFlowHelper with the caller's directory server client,
            // and the filter is passed on along with paging, sort and search.
            var list1 = WorkFlowHelper.GetWorkflowItems(CurrentIdentity.DirectoryServerClient, workflowId);
            return Request.CreateResponse(DataTableHelper.GetDataTableResult(list1, CurrentIdentity.Language, offset, limit, sort, search, filter));
        }
    }
}
