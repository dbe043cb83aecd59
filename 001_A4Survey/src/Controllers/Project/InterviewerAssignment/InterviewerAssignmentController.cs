/*
 * Serves the agent-assignment page and the grid and dialog actions behind it. Index builds an
 * AgentAssignmentModel and, only when the session is in command-center mode, adds user-visibility
 * and workflow data to ViewData. GetAgentAssignments feeds the grid after turning a user group
 * into its external id. The two AddWorkflowToUsers actions and RemoveWorkflowOfUsers assign or
 * clear workflows for a set of user ids through MultiModeContext.Current.AgentAssignments.
 */
using A4Survey.Areas.Project.Models;
using A4Survey.Filters;
using A4Survey.Results;
using A4Survey.StateManagement;
using Evsano.API.DTO;
using Evsano.API.MultiMode;
using Evsano.API.MultiMode.DTO;
using Evsano.Data;
using Evsano.Framework;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace A4Survey.Controllers.Project.InterviewerAssignment
{
    [MultiModeFeatureFilter(FeaturePermission.USM_CC_CAN_USE_AGENT_ASSIGNMENT)]
    public class InterviewerAssignmentController : Controller
    {
        /// <summary>
        /// Both branches set the same two ViewData keys, so the view receives CanViewAllUsers and
        /// WorkflowsList in either mode.
        /// </summary>
        public ActionResult Index()
        {
            var model = new AgentAssignmentModel();
            bool allPermission = MultiModeContext.Current.Security.HasFeature(FeaturePermission.USM_CC_CAN_USE_AGENT_ASSIGNMENT);
            model.CanAssignWorkflow = allPermission;
            if (Context.Current.Session.HasFlag(ApplicationMode.CommandCenterActive))
            {
                bool viewUserFeature = MultiModeContext.Current.Security.HasFeature(FeaturePermission.USM_CC_CAN_USE_USM);
                int projectRootId = MultiModeContext.Current.Security.GetRootForObjectType(ObjectType.Project);
                var userPermission = MultiModeContext.Current.Security.HasPermission(projectRootId, ObjectType.Project, ObjectPermission.AssignModuleUsers);
                // Users can be viewed with either the USM feature or the AssignModuleUsers
                // permission on the project root object.
                ViewData["CanViewAllUsers"] = viewUserFeature || userPermission;

                // The same workflow result reaches the view twice: serialized to JSON in ViewData
                // and cast to IEnumerable<WorkflowDTO> on the model. The cast throws if Data holds
                // another type.
                var workflows = MultiModeContext.Current.Settings.GetWorkflows(new DataTableParamsDTO() { PageLength = 0, PageStart = 0 }, 0);
                ViewData["WorkflowsList"] = JsonConvert.SerializeObject(workflows.Data);
                model.AvailableWorkflows = (IEnumerable<WorkflowDTO>)workflows.Data;
                
            }
            else
            {
                ViewData["CanViewAllUsers"] = false;
                ViewData["WorkflowsList"] = null;
            }

            return View(model);
        }

        public JsonNetGridActionResult GetAgentAssignments(DataTableParamsDTO tableParams, int? groupId = null, int? loggedInAgents = null)
        {
            // A null groupId is looked up as 0. When no group comes back, externalId stays 0, and
            // that value goes to the assignment query.
            var userGroup = DataContext.Current.User.GetUserGroup(groupId.GetValueOrDefault());
            var externalId = 0;
            if (userGroup != null)
            {
                externalId = userGroup.ExternalId.GetValueOrDefault();
            }
            return new JsonNetGridActionResult(MultiModeContext.Current.AgentAssignments.GetAgentAssignments(tableParams, externalId, loggedInAgents), true, "g");
        }

        /// <summary>
        /// The GET form passes the selected ids through unparsed as a comma-separated string and
        /// opens with the list view shown.
        /// </summary>
        public ActionResult AddWorkflowToUsers(string userIds)
        {
            var model = new A4Survey.Areas.Project.Models.UsersWorkflowModel();
            model.UserIds = userIds;
            ViewBag.isShowListView = true;
            return View(model);
        }

        [HttpPost]
        [CloseDialogFilter]
        public ActionResult AddWorkflowToUsers(UsersWorkflowModel model)
        {
            var isShowListView = true;
            if (ModelState.IsValid)
            {
                // Each comma-separated entry must be an integer. For example, "3,7" gives [3, 7],
                // while an empty entry or non-numeric text makes Int32.Parse throw.
                var userIds = model.UserIds.Split(',').Select(u => Int32.Parse(u)).ToArray();
                var workdlowId = Int32.Parse(model.WorkflowId);
                // A workflow id of 0 or less skips the assignment. Because the model was valid,
                // the view still switches away from the list view.
                if (workdlowId > 0)
                {
                    MultiModeContext.Current.AgentAssignments.AssignWorkflowToUser(userIds, workdlowId);
                }
                isShowListView = false;
            }
            // When validation fails, isShowListView stays true and the same model is shown again.
            ViewBag.isShowListView = isShowListView;
            return View(model);
        }

        public JsonNetSuccessActionResult RemoveWorkflowOfUsers(int[] userIds)
        {
            MultiModeContext.Current.AgentAssignments.UnAssignWorkflowOfUser(userIds);
            return new JsonNetSuccessActionResult("");
        }
    }
}
