using CommandCenter.API.Definition.AgentAssignments;
using CommandCenter.API.Definition.Authentication;
using CommandCenter.WebAPI.Filters;
using NLog;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Web.Http;
using Torrira.Data;

namespace CommandCenter.WebAPI.Controllers.AgentAssignments
{
    /// <summary>
    /// this controller is to manage agents assignement
    /// </summary>
    public class AgentAssignmentController : BaseApiController
    {
        /// <summary>
        /// Get agents with their possible assignment and project
        /// </summary>
        /// <param name="groupId">Conditional filter of the agents based on their groupIds</param>
        /// <param name="loggedInAgents">should this results only should agent loggedIn? = 1 is yes</param>
        /// <param name="offset">Striding - at which indexed item should we start returning the result</param>
        /// <param name="limit">Striding - how many items per retrieval </param>
        /// <param name="sort">Sorting parameter eg:field1:asc,field2:desc</param>
        /// <param name="search">Search parameter needed for the pagination</param>
        /// <param name="filter">filter parameters performed across the current UI page and sent along the api call eg: _=1558434905439&query-filter%5Bstatus%5D%5B%5D=1&query-filter%5Bstatus%5D%5B%5D=2&query-filter%5Bstatus%5D%5B%5D=2</param>
        /// <returns>returns json list of agents with their assignment and project</returns>
        [HttpResponseContentType(typeof(IEnumerable<AgentAssignment>))]
        [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
        public HttpResponseMessage Get(int groupId = 0, int loggedInAgents = 0, int? offset = null, int? limit = null, string sort = null, string search = null, string filter = null)
        {

            AgentAssignmentHelper agentAsignmentHelper = new AgentAssignmentHelper();

            var result = agentAsignmentHelper.GetAgentsAssignement(CurrentIdentity, loggedInAgents, groupId);

            return Request.CreateResponse(result.GetDataTableResult(CurrentIdentity.Language, offset, limit, sort, search, filter));
        }

        /// <summary>
        /// asssign  or unassign a workflow to/from a set of users
        /// </summary>
        /// <param name="changes">holds actionType (1 = add, 0 = delete), userIds of the users who need that action, workflowId of the workflow we want to assign with in the action</param>
        /// <returns>returns the current logged user object to give back more information to the user </returns>
        [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
        public HttpResponseMessage Patch([FromBody]ActionAgentsAssignment changes)
        {
            HttpResponseMessage result = null;
            AgentAssignmentHelper agentAsignmentHelper = new AgentAssignmentHelper();

            if (changes.Action == API.Enums.PatchActions.Remove) // delete assignment
            {
                if (changes.WorkflowId != 0) // if we want to delete assignment we don't need project Id 
                {
                    return Request.CreateResponse(System.Net.HttpStatusCode.PreconditionFailed);
                }

                agentAsignmentHelper.UnAssignWorkflowOfUser(CurrentIdentity.DirectoryServerClient, changes.UserIds);
                result = Request.CreateResponse(System.Net.HttpStatusCode.OK);
            }
            else if (changes.Action == API.Enums.PatchActions.Add) // add assignment
            {
                if (changes.WorkflowId == 0)
                {
                    return Request.CreateResponse(System.Net.HttpStatusCode.PreconditionFailed);
                }

                agentAsignmentHelper.AssignWorkflowToUser(CurrentIdentity.DirectoryServerClient, changes.UserIds, changes.WorkflowId);
                result = Request.CreateResponse(System.Net.HttpStatusCode.OK);
            }

            return result;
        }

        /// <summary>
        /// asssign a workflow to a user
        /// </summary>
        /// <param name="userId">id of the user who we need to assign the workflow to </param>
        /// <param name="workflowId">id of the workflow we want to assign with in the action</param>
        /// <returns>returns the current logged user object to give back more information to the user </returns>
        [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
        public HttpResponseMessage Put(int userId, int workflowId)
        {
            AgentAssignmentHelper agentAsignmentHelper = new AgentAssignmentHelper();
            agentAsignmentHelper.AssignWorkflowToUser(CurrentIdentity.DirectoryServerClient, new int[] { userId }, workflowId);

            return Request.CreateResponse(System.Net.HttpStatusCode.OK);
        }

        /// <summary>
        /// remove assignment of a workflow for a user
        /// </summary>
        /// <param name="userId">id of the user who we need to remove the workflow assignment for</param>
        /// <returns>returns the current logged user object to give back more information to the user </returns>
        [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
        public HttpResponseMessage Delete(int userId)
        {
            AgentAssignmentHelper agentAsignmentHelper = new AgentAssignmentHelper();
            agentAsignmentHelper.UnAssignWorkflowOfUser(CurrentIdentity.DirectoryServerClient, new int[] { userId });
            return Request.CreateResponse(System.Net.HttpStatusCode.OK);
        }
    }
}
