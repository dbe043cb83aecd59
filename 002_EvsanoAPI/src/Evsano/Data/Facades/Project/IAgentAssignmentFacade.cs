/*
 * Declares the calls that read agent assignments and that assign a workflow to a set of users or
 * remove it from them.
 */
using Evsano.API.DTO;
using Evsano.API.Projects.DTO;

namespace Evsano.Data.Facades.Project
{
    public interface IAgentAssignmentFacade
    {
        AgentAssignmentDTO GetAgentAssignment(int assignmentId);
        /// <summary>
        /// Both filters are nullable ints that default to null.
        /// </summary>
        DataTableResultDTO GetAgentAssignments(DataTableParamsDTO tableParams, int? groupId = null,
            int? loggedInAgents = null);
        /// <summary>
        /// Users are passed as an int array, and each call covers a batch of users.
        /// </summary>
        void AssignWorkflowToUser(int[] userId, int workflowId);
        void UnAssignWorkflowOfUser(int[] userId);
    }
}
