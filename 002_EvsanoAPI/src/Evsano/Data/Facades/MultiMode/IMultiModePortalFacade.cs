using Evsano.API.Reporting;
using System.Collections.Generic;

namespace Evsano.Data.Facades.MultiMode
{
    /// <summary>
    /// Multimode reporting portal facade
    /// </summary>
    public interface IMultiModePortalFacade
    {
        /// <summary>
        /// Creates company
        /// </summary>
        /// <param name="company"></param>
        /// <returns></returns>
        int CreateCompany(CompanyDTO company);

        /// <summary>
        /// Updates company
        /// </summary>
        /// <param name="id"></param>
        /// <param name="company"></param>
        void UpdateCompany(int id, CompanyDTO company);

        /// <summary>
        /// Deletes company
        /// </summary>
        /// <param name="id"></param>
        void DeleteCompany(int id);

        /// <summary>
        /// Creates portal
        /// </summary>
        /// <param name="portal"></param>
        /// <returns></returns>
        int CreatePortal(PortalDTO portal);

        /// <summary>
        /// Updates portal
        /// </summary>
        /// <param name="id"></param>
        /// <param name="portal"></param>
        void UpdatePortal(int id, PortalDTO portal);

        /// <summary>
        /// Deletes portal
        /// </summary>
        /// <param name="id"></param>
        void DeletePortal(int id);

        /// <summary>
        /// Updates portal theme
        /// </summary>
        /// <param name="id"></param>
        /// <param name="theme"></param>
        void UpdatePortalTheme(int id, PortalStyleDTO theme);

        /// <summary>
        /// Creates portal image
        /// </summary>
        /// <param name="image"></param>
        /// <returns></returns>
        int CreatePortalImage(PortalImageDTO image);

        /// <summary>
        /// Updates portal image
        /// </summary>
        /// <param name="id"></param>
        /// <param name="image"></param>
        void UpdatePortalImage(int id, PortalImageDTO image);

        /// <summary>
        /// Deletes portal image
        /// </summary>
        /// <param name="id"></param>
        void DeletePortalImage(int id);

        /// <summary>
        /// Creates user group
        /// </summary>
        /// <param name="group"></param>
        /// <returns></returns>
        int CreateGroup(PortalUserGroupDTO group);

        /// <summary>
        /// Updates user group
        /// </summary>
        /// <param name="id"></param>
        /// <param name="group"></param>
        void UpdateGroup(int id, PortalUserGroupDTO group);

        /// <summary>
        /// Deletes user group
        /// </summary>
        /// <param name="id"></param>
        void DeleteGroup(int id);

        /// <summary>
        /// Updates portals of user group
        /// </summary>
        /// <param name="groupId"></param>
        /// <param name="portalIds"></param>
        void UpdateGroupPortals(int groupId, IEnumerable<int> portalIds);

        /// <summary>
        /// Creates user
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        int CreateUser(PortalUserDTO user);

        /// <summary>
        /// Updates user
        /// </summary>
        /// <param name="id"></param>
        /// <param name="user"></param>
        void UpdateUser(int id, PortalUserDTO user);

        /// <summary>
        /// Deletes user
        /// </summary>
        /// <param name="id"></param>
        void DeleteUser(int id);

        /// <summary>
        /// Updates user groups
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="groupIds"></param>
        void UpdateUserGroups(int userId, IEnumerable<int> groupIds);

        /// <summary>
        /// Updates portals of the user
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="portalIds"></param>
        void UpdateUserPortals(int userId, IEnumerable<int> portalIds);

        /// <summary>
        /// Updates user rights
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="userRights"></param>
        void UpdateUserRights(int userId, IEnumerable<string> userRights);
    }
}
