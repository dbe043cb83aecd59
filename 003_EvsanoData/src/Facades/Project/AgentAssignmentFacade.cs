/*
 * Wraps the CommandCenter agent-assignment endpoints. Reads come back as a data-table page whose
 * rows are then tagged with the caller's view permission. Workflow assignment changes go out as
 * PATCH requests to one shared endpoint.
 */
using System;
using System.Collections.Generic;

using Evsano.API.DTO;
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;
using Evsano.Data.Security;
using CommandCenter.API.Enums;

namespace Evsano.Data.Facades.Project
{
    public class AgentAssignmentFacade : MultiModeFacade, IAgentAssignmentFacade
    {
        public AgentAssignmentFacade(MultiModeContext context) : base(context) { }

        /// <summary>
        /// Gets agent assignments for a project
        /// </summary>
        public DataTableResultDTO GetAgentAssignments(DataTableParamsDTO tableParams, int? groupId = null,
            int? loggedInAgents = null)
        {
            // GetValueOrDefault turns a null filter into 0, so calling with no group sends
            // "&groupId=0" rather than an empty value.
            var uriString =
                $"projects/agentassignments?loggedInAgents={loggedInAgents.GetValueOrDefault()}&groupId={groupId.GetValueOrDefault()}";

            var result = CommandCenterProxy.ExecuteDataTableRequest<AgentAssignmentDTO>(uriString, Token, tableParams);
            foreach (AgentAssignmentDTO agentAssignment in result.Data)
            {
                // Runs per row after the request: a row is viewable only if the current context's
                // security grants View on the Users object for that row's agent id.
                agentAssignment.CanView = MultiModeContext.Current.Security.HasPermission(agentAssignment.AgentId,
                    API.MultiMode.ObjectType.Users, API.MultiMode.ObjectPermission.View);
            }

            return result;
        }
        /// <summary>
        /// Gets agent assignment information
        /// </summary>
        /// <param name="assignmentId">Assignment Id</param>
        public AgentAssignmentDTO GetAgentAssignment(int assignmentId)
        {
            return new AgentAssignmentDTO();
        }
        public void AssignWorkflowToUser(int[] userIds, int workflowId)
        {
            var ActionAgents = new ActionAgentsAssignmentDTO() { Action = PatchActions.Add, UserIds = userIds, WorkflowId = workflowId };
            CommandCenterProxy.ExecutePatchRequest(string.Format("projects/agentassignments"), Token, ActionAgents);
        }

        public void UnAssignWorkflowOfUser(int[] userIds)
        {
            // Shares the PATCH endpoint with assigning. The Remove action tells the two apart, and
            // WorkflowId is sent as 0 because no workflow is named.
            var ActionAgents = new ActionAgentsAssignmentDTO() { Action = PatchActions.Remove, UserIds = userIds, WorkflowId = 0 };
            CommandCenterProxy.ExecutePatchRequest(string.Format("projects/agentassignments"), Token, ActionAgents);
        }
    }
}
