/*
 * Declares the calls that read and create user, group, company and portal records inside a given
 * context. Every member takes an int contextId and a string context as its first two arguments.
 * Create calls return an int. For a group's portals and a portal user's groups and portals, a Get
 * call returns an id list and a matching Update call takes an IEnumerable<int> of ids.
 */
using Evsano.API.MultiMode.DTO;
using Evsano.API.Reporting;
using System.Collections.Generic;

namespace Evsano.Data.Facades.MultiMode
{
    public interface IMultiModeSynchronizationFacade
    {
        int CreateUser(int contextId, string context, UserDTO user);
        int CreateUserGroup(int contextId, string context, UserGroupDTO group);
        IEnumerable<UserGroupDTO> GetUserGroups(int contextId, string context);
        IEnumerable<UserGroupDTO> GetUserGroups(int contextId, string context, int userId);
        IEnumerable<UserDTO> GetUsers(int contextId, string context);
        /// <summary>
        /// Returns alias mappings for users as UserAliasMapDTO items.
        /// </summary>
        IEnumerable<UserAliasMapDTO> GetUsersAliases(int contextId, string context);
        void UpdateUserGroups(int contextId, string context, int userId, IEnumerable<int> groupIds);

        IEnumerable<CompanyDTO> GetCompanies(int contextId, string context);
        int CreateCompany(int contextId, string context, CompanyDTO company);
        IEnumerable<PortalDTO> GetPortals(int contextId, string context);
        int CreatePortal(int contextId, string context, PortalDTO portal);
        IEnumerable<PortalUserGroupDTO> GetGroups(int contextId, string context);
        int CreateGroup(int contextId, string context, PortalUserGroupDTO group);
        IEnumerable<int> GetGroupPortals(int contextId, string context, int groupId);
        void UpdateGroupPortals(int contextId, string context, int groupId, IEnumerable<int> portalIds);
        IEnumerable<PortalUserDTO> GetPortalUsers(int contextId, string context);
        int CreatePortalUser(int contextId, string context, PortalUserDTO user);
        IEnumerable<int> GetPortalUserGroups(int contextId, string context, int userId);
        void UpdatePortalUserGroups(int contextId, string context, int userId, IEnumerable<int> groupIds);
        IEnumerable<int> GetPortalUserPortals(int contextId, string context, int userId);
        void UpdatePortalUserPortals(int contextId, string context, int userId, IEnumerable<int> portalIds);
        /// <summary>
        /// Rights are returned as strings, not ids.
        /// </summary>
        IEnumerable<string> GetPortalUserRights(int contextId, string context, int userId);
    }
}
