/*
 * Wraps the command-center REST routes for user groups, users and roles, sending each call with
 * the shared Token through CommandCenterProxy. Create calls return the Id of the DTO that the POST
 * hands back. Updates and deletes return nothing, and the reads deserialize the reply directly
 * without checking for an empty reply. The group-role helpers first read a group's current roles
 * with GetRoles and then write back a full id list through UpdateGroupRoles, so each of them makes
 * two requests in that order.
 */
using Evsano.API.DTO;
using Evsano.API.MultiMode.DTO;
using Evsano.Data;
using Evsano.Data.Facades;
using Evsano.Framework;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evsano.Data.Facades.MultiMode
{
    public class MultiModeUserFacade : MultiModeFacade, IMultiModeUserFacade
    {
        public MultiModeUserFacade(MultiModeContext context) : base(context)
        {
        }

        public int CreateUserGroup(string name)
        {
            // Only the name is set on the DTO that is posted; the new group's id is read from the
            // DTO the proxy returns.
            return CommandCenterProxy.ExecutePostRequest<UserGroupDTO>("groups", Token, new UserGroupDTO() { Name = name }).Id;
        }

        public void UpdateUserGroup(UserGroupDTO ug)
        {
            CommandCenterProxy.ExecutePutRequest($"groups/{ug.Id}", Token, ug);
        }

        public void DeleteUserGroup(int id)
        {
            CommandCenterProxy.ExecuteDeleteRequest($"groups/{id}", Token);
        }

        #region Users

        public UserDTO GetUser(int id)
        {
            return JsonConvert.DeserializeObject<UserDTO>(CommandCenterProxy.ExecuteGetRequest($"users/{id}", Token));
        }

        public int CreateUser(UserDTO user)
        {
            return CommandCenterProxy.ExecutePostRequest<UserDTO>("users", Token, user).Id;
        }

        public void UpdateUser(UserDTO user)
        {
            CommandCenterProxy.ExecutePutRequest($"users/{user.Id}", Token, user);
        }

        public void UpdateUserEmail(UserDTO user)
        {
            CommandCenterProxy.ExecutePutRequest($"users/{user.Id}/email", Token, user);
        }

        /// <summary>
        /// Uses PATCH on the same users/{id} route that UpdateUser sends a PUT to, with the whole
        /// user DTO as the body.
        /// </summary>
        public void UpdateUserStatus(UserDTO user)
        {
            CommandCenterProxy.ExecutePatchRequest($"users/{user.Id}", Token, user);
        }

        public void DeleteUser(int id)
        {
            CommandCenterProxy.ExecuteDeleteRequest($"users/{id}", Token);
        }

        /// <summary>
        /// POSTs the full list of group ids for the user to the user's groups route.
        /// </summary>
        public void UpdateUserGroups(int userId, IEnumerable<int> groupIds)
        {
            CommandCenterProxy.ExecutePostRequest<IEnumerable<int>>($"users/{userId}/groups", Token, groupIds);
        }

        #endregion Users

        #region Roles

        /// <summary>
        /// A null or non-positive groupId falls back to the all-roles route; for example
        /// GetRoles(0) and GetRoles() both request roles, while GetRoles(4) requests
        /// groups/4/roles.
        /// </summary>
        public IEnumerable<RoleDTO> GetRoles(int? groupId = null)
        {
            string result = null;
            if (groupId.HasValue && groupId.Value > 0)
                result = CommandCenterProxy.ExecuteGetRequest($"groups/{groupId}/roles", Token);
            else
                result = CommandCenterProxy.ExecuteGetRequest("roles", Token);

            return JsonConvert.DeserializeObject<IEnumerable<RoleDTO>>(result);
        }

        /// <summary>
        /// Compares lowercased names, so it returns true when any existing role matches name
        /// regardless of case. It returns false when the role list deserializes to null.
        /// </summary>
        public bool IsRoleNameUnique(string name)
        {
            var allRoles = GetRoles();
            if (allRoles == null)
                return false;

            return allRoles.Any(x => x.Name.ToLower().Equals(name.ToLower()));
        }

        public void UpdateGroupRoles(int groupId, IEnumerable<int> roleIds)
        {
            CommandCenterProxy.ExecutePutRequest($"groups/{groupId}/roles", Token, roleIds);
        }

        /// <summary>
        /// Example: a group holding roles 1 and 2, given new ids 2 and 3, concatenates to 2,3,1,2,
        /// and Distinct sends 2,3,1.
        /// </summary>
        public void AddRolesToGroup(int groupId, IEnumerable<int> roleIds)
        {
            var existingRoles = GetRoles(groupId);

            UpdateGroupRoles(groupId, roleIds.Concat( // we don't want to remove the current roles
                existingRoles.Select(r => r.Id)).Distinct()); // distinct is so ids don't get included twice if for some reason they're in both lists
        }

        /// <summary>
        /// Builds the complete remaining list and writes it back; with roles 1,2,3 and roleId 2 it
        /// sends 1,3. An id that is not present leaves the list unchanged, but the PUT is still
        /// sent.
        /// </summary>
        public void RemoveRoleFromGroup(int groupId, int roleId)
        {
            var existingRoles = GetRoles(groupId);

            UpdateGroupRoles(groupId, existingRoles.Select(r => r.Id).Where(r => r != roleId));
        }

        public RoleDTO GetRole(int id)
        {
            return JsonConvert.DeserializeObject<RoleDTO>(CommandCenterProxy.ExecuteGetRequest($"roles/{id}", Token));
        }

        public int CreateRole(RoleDTO role)
        {
            return CommandCenterProxy.ExecutePostRequest<RoleDTO>("roles", Token, role).Id;
        }

        public void UpdateRole(RoleDTO role)
        {
            CommandCenterProxy.ExecutePutRequest($"roles/{role.Id}", Token, role);
        }

        public void DeleteRole(int id)
        {
            CommandCenterProxy.ExecuteDeleteRequest($"roles/{id}", Token);
        }

        /// <summary>
        /// POSTs the new role's data to the source role's route and returns the id of the role that
        /// comes back.
        /// </summary>
        public int CopyRole(int sourceRoleId, RoleDTO role)
        {
            return CommandCenterProxy.ExecutePostRequest<RoleDTO>($"roles/{sourceRoleId}", Token, role).Id;
        }

        public IEnumerable<UserGroupDTO> GetRoleGroups(int roleId)
        {
            return JsonConvert.DeserializeObject<IEnumerable<UserGroupDTO>>(CommandCenterProxy.ExecuteGetRequest($"roles/{roleId}/groups", Token));
        }

        public void UpdateRoleGroups(int roleId, IEnumerable<int> groupIds)
        {
            CommandCenterProxy.ExecutePutRequest($"roles/{roleId}/groups", Token, groupIds);
        }

        #endregion Roles
    }
}
