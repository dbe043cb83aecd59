/*
 * Reads and changes which workflow each agent is assigned to, through stored procedures on the
 * directory server's system database. Reading assignments also narrows the result to agents the
 * caller may see. Unless the caller is an administrator, it keeps only agents for which the
 * caller's USM permissions grant Command Center read access. The assign and unassign methods call
 * one procedure per user and then broadcast a single workflow-assign event listing every user they
 * touched.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text;
using System.Data;
using Torrira.Common.DataAccessLayer;
using Evsano.Framework.Security;
using DirectoryServer;
using Torrira.USM.Business;
using CommandCenter.WebAPI;
using CommandCenter.WebAPI.Converters;
using CommandCenter.API.Definition.AgentAssignments;
using CommandCenter.API.Definition.Users;
using Torrira.Common.Logging;
using CommandCenter.WebAPI.Converters.Users;
using System.Security.Principal;
using Torrira.Agent.UIHelper.Extensions;

namespace Torrira.Data
{
    public class AgentAssignmentHelper
    {
        public AgentAssignmentHelper()
        { }
              
        /// <summary>
        /// Returns an empty list when the procedure gives no table; otherwise it returns the
        /// converted rows, filtered by permission for non-administrators.
        /// </summary>
        public IEnumerable<AgentAssignment> GetAgentsAssignement(AuthenticatedIdentity _identity, int _loggedInAgents, int _groupId)
        {
            IEnumerable<AgentAssignment> _assignments = new List<AgentAssignment>();

            var db = _identity.DirectoryServerClient.CreateSystemDbClient();

            var parameters = new[] {
                    new  VxDbParameter(VxDbType.Int,"@contextId", (int)_identity.DirectoryServerClient.WorkingCompanyId),
                    new  VxDbParameter(VxDbType.Int,"@groupId", _groupId)
                };

            string storedp = "[Vx_sp_GetAssignmentsInterviewer]";
            // Any positive value picks the procedure for currently active agents; 0 or less lists
            // all assigned agents.
            if (_loggedInAgents > 0)
            {
                storedp = "[Vx_sp_GetAssignmentsActiveInterviewer]";
            }

            var ds = db.ExecuteStoredProc(storedp, parameters);

            if (ds != null && ds.Tables.Count > 0)
            {
                _assignments = AgentAssignmentConverter.Convert(ds.Tables[0]);

                // Apply permission filter (asopposed to CC filter)
                if (!_identity.DirectoryServerClient.IsUserAdministrator && !_identity.DirectoryServerClient.IsUserSuperAdministrator)
                {
                    // This branch runs only when the user is neither an administrator nor a super
                    // administrator; both kinds see every row.
                    List<AgentAssignment> filteredAssignments = new List<AgentAssignment>();

                    // Looks up the USM context name from the identity's USM context id, and the
                    // permission query below needs it.
                    string workingContext = Convert.ToString(USMContext.GetContext((ulong)_identity.USMContextId).GetFirstRow()["ContextName"]);
                    string message;
                    var userPermissionResult = USMUser.GetUserPermissionsList((ulong)_identity.USMUserId, (ulong)_identity.USMContextId, workingContext, "EN", "Command Center", out message);
                    // A returned message is only logged, and filtering still goes on with whatever
                    // permissions came back.
                    if (!string.IsNullOrWhiteSpace(message))
                        VxLogger.Instance.LogError(string.Format("Web API - Error getting permissions for user {0} ({1}). Message: {2}", _identity.Name, _identity.DSUserId, message));

                    var userPermissions = UserPermissionsConverter.Convert(userPermissionResult, _identity);

                    // Only permission entries named "USM_CC_USER" are kept, and each entry's Id is
                    // matched against an agent id.
                    userPermissions = userPermissions.Where(x => x.Name == "USM_CC_USER");
                    // An assignment is kept when some USM_CC_USER entry with the same Id holds
                    // "USM_CC_READ" with value 1. For example, agent 7 stays only if entry 7 has
                    // that permission, and the break stops agent 7 being added twice.
                    foreach (var assignment in _assignments)
                    {
                        foreach(var userPermission in userPermissions)
                        {
                            if(userPermission.Id == assignment.AgentId)
                            {
                                if(userPermission.Permissions.Any(x => x.Name == "USM_CC_READ" && x.Value == 1))
                                {
                                    filteredAssignments.Add(assignment);
                                    break;
                                }
                            }
                        }
                    }

                    _assignments = filteredAssignments;
                }
            }
            return _assignments;
        }

        /// <summary>
        /// Assigns one workflow to each listed user in turn and then sends one event listing every
        /// user id. An empty array runs no procedure but still broadcasts.
        /// </summary>
        public void AssignWorkflowToUser(DirectoryServerClient _dsc,int[] _userIds, int _workflowId)
        {
           var db = _dsc.CreateSystemDbClient();
           // The parameter array is shared across calls, and slot 0 is replaced with each user's
           // id before each procedure call; @modifyBy is the session user's id.
           var parameters = new[] {
                    new  VxDbParameter(VxDbType.Int,"@userId", 1),
                    new  VxDbParameter(VxDbType.Int,"@contextId", (int)_dsc.WorkingCompanyId),
                    new  VxDbParameter(VxDbType.Int,"@workflowId", _workflowId),
                    new  VxDbParameter(VxDbType.Int,"@modifyBy", (int)_dsc.GetSessionUser().ID)
                };

            // One modification is recorded per user: the field name is the user id and the new
            // value is the workflow id, so the broadcast event carries every pair.
            DirSrvCDLL.FieldModification[] fms = new DirSrvCDLL.FieldModification[_userIds.Length];
            int i=0;
            foreach (int userId in _userIds)
            {
                parameters[0] = new VxDbParameter(VxDbType.Int, "@userId", userId);
                db.ExecuteStoredProc("Vx_sp_AssignWorkflowToInterviewer", parameters);
                fms[i].fieldName = userId.ToString();
                fms[i].newValue = _workflowId.ToString();
                i++;
            }
            // Broadcast once after all procedure calls, with the workflow id as the event's first
            // argument.
            _dsc.BroadcastEventField((uint)_workflowId, 0, DirectoryServerEvents.VXD_EVENT_WORKFLOW_ASSIGN, string.Format("Assigning workflow {0} to interviewer(s)", _workflowId), fms);
        }

        /// <summary>
        /// Mirrors AssignWorkflowToUser: each user's workflow is cleared, then one event is
        /// broadcast with workflow 0 and an empty new value for every user.
        /// </summary>
        public void UnAssignWorkflowOfUser(DirectoryServerClient _dsc, int[] _userIds)
        {
            var db = _dsc.CreateSystemDbClient();
            var parameters = new[] {
                    new  VxDbParameter(VxDbType.Int,"@userId", 1),
                    new  VxDbParameter(VxDbType.Int,"@modifyBy", (int)_dsc.GetSessionUser().ID)
                };
            DirSrvCDLL.FieldModification[] fms = new DirSrvCDLL.FieldModification[_userIds.Length];

            int i = 0;
            foreach (int userId in _userIds)
            {
                parameters[0] = new VxDbParameter(VxDbType.Int, "@userId", userId);
                db.ExecuteStoredProc("Vx_sp_UnassignWorkflowOfInterviewer", parameters);
                fms[i].fieldName = userId.ToString();
                fms[i].newValue = "";
                i++;
            }
            _dsc.BroadcastEventField(0, 0, DirectoryServerEvents.VXD_EVENT_WORKFLOW_ASSIGN, "Unassigning workflow of interviewer(s)", fms);
        }
    }
}
