/*
 * Declares the calls that manage roles, users and user groups and the links between them. Links
 * run both ways: a group's roles can be added, removed or updated, and a role's groups or a user's
 * groups can be updated from a list of ids.
 */
using Evsano.API.MultiMode.DTO;
using System.Collections.Generic;

namespace Evsano.Data.Facades.MultiMode
{
    public interface IMultiModeUserFacade
    {
        /// <summary>
        /// Takes the group id and a set of role ids, while RemoveRoleFromGroup takes one role id at
        /// a time.
        /// </summary>
        void AddRolesToGroup(int groupId, IEnumerable<int> roleIds);

        /// <summary>
        /// Takes the id of the role to copy from plus a RoleDTO for the new role, and returns an
        /// int.
        /// </summary>
        int CopyRole(int sourceRoleId, RoleDTO role);

        /// <summary>
        /// Creates a new Role
        /// </summary>
        /// <returns>Created Role Id</returns>
        int CreateRole(RoleDTO role);

        /// <summary>
        /// Creates a new User
        /// </summary>
        /// <returns>Created User Id</returns>
        int CreateUser(UserDTO user);

        /// <summary>
        /// Creates a new User Group
        /// </summary>
        /// <returns>Created Group Id</returns>
        int CreateUserGroup(string name);
        void DeleteRole(int id);
        void DeleteUser(int id);
        void DeleteUserGroup(int id);
        RoleDTO GetRole(int id);
        IEnumerable<UserGroupDTO> GetRoleGroups(int roleId);
        /// <summary>
        /// When groupId is null, no group argument is passed.
        /// </summary>
        IEnumerable<RoleDTO> GetRoles(int? groupId = null);
        /// <summary>
        /// Checks a role name and returns a bool.
        /// </summary>
        bool IsRoleNameUnique(string name);
        UserDTO GetUser(int id);
        void RemoveRoleFromGroup(int groupId, int roleId);
        void UpdateGroupRoles(int groupId, IEnumerable<int> roleIds);
        void UpdateRole(RoleDTO role);
        void UpdateRoleGroups(int roleId, IEnumerable<int> groupIds);
        void UpdateUser(UserDTO user);
        void UpdateUserGroup(UserGroupDTO ug);
        void UpdateUserGroups(int userId, IEnumerable<int> groupIds);
        /// <summary>
        /// The email and status updates each take a whole UserDTO rather than a single field.
        /// </summary>
        void UpdateUserEmail(UserDTO user);
        void UpdateUserStatus(UserDTO user);
    }
}
