/*
 * Manages reporting-portal administration data on the command-center service: companies, portals
 * with their themes and images, user groups and users. Create methods POST the DTO and return the
 * Id read from the response, which the proxy deserializes into the same DTO type. Updates PUT the
 * DTO to the item's path, and deletes send a delete to that path. The assignment methods wrap
 * plain id or right lists in small DTOs, so each request body carries a single named collection.
 */
using Evsano.API.Reporting;
using System.Collections.Generic;

namespace Evsano.Data.Facades.MultiMode
{
    public class MultiModePortalFacade: MultiModeFacade, IMultiModePortalFacade
    {
        public MultiModePortalFacade(MultiModeContext context) : base(context) { }

        #region Company
        public int CreateCompany(CompanyDTO company)
        {
            // Only the Id of the CompanyDTO that the POST returns is kept; every Create method in
            // this class uses the same pattern.
            return this.CommandCenterProxy.ExecutePostRequest<CompanyDTO>($"reports/companies", Token, company).Id;
        }

        public void UpdateCompany(int id, CompanyDTO company)
        {
            this.CommandCenterProxy.ExecutePutRequest($"reports/companies/{id}", Token, company);
        }

        public void DeleteCompany(int id)
        {
            this.CommandCenterProxy.ExecuteDeleteRequest($"reports/companies/{id}", Token);
        }
        #endregion

        #region Portal 
        public int CreatePortal(PortalDTO portal)
        {
            return this.CommandCenterProxy.ExecutePostRequest<PortalDTO>($"reports/portals", Token, portal).Id;
        }

        public void UpdatePortal(int id, PortalDTO portal)
        {
            this.CommandCenterProxy.ExecutePutRequest($"reports/portals/{id}", Token, portal);
        }

        /// <summary>
        /// Theme updates go to a separate theme sub-path and take a PortalStyleDTO, so UpdatePortal
        /// and UpdatePortalTheme change a portal's data and its styling through separate requests.
        /// </summary>
        public void UpdatePortalTheme(int id, PortalStyleDTO theme)
        {
            this.CommandCenterProxy.ExecutePutRequest($"reports/portals/{id}/theme", Token, theme);
        }

        public void DeletePortal(int id)
        {
            this.CommandCenterProxy.ExecuteDeleteRequest($"reports/portals/{id}", Token);
        }
        #endregion

        #region PortalImage
        /// <summary>
        /// Images are posted to reports/portals/images, a path that has no portal id in it.
        /// </summary>
        public int CreatePortalImage(PortalImageDTO image)
        {
            return CommandCenterProxy.ExecutePostRequest<PortalImageDTO>($"reports/portals/images", Token, image).Id;
        }

        public void UpdatePortalImage(int id, PortalImageDTO image)
        {
            this.CommandCenterProxy.ExecutePutRequest($"reports/portals/images/{id}", Token, image);
        }

        public void DeletePortalImage(int id)
        {
            this.CommandCenterProxy.ExecuteDeleteRequest($"reports/portals/images/{id}", Token);
        }
        #endregion

        #region Group 
        public int CreateGroup(PortalUserGroupDTO group)
        {
            return this.CommandCenterProxy.ExecutePostRequest<PortalUserGroupDTO>($"reports/groups", Token, group).Id;
        }

        public void UpdateGroup(int id, PortalUserGroupDTO group)
        {
            this.CommandCenterProxy.ExecutePutRequest($"reports/groups/{id}", Token, group);
        }

        public void DeleteGroup(int id)
        {
            this.CommandCenterProxy.ExecuteDeleteRequest($"reports/groups/{id}", Token);
        }

        /// <summary>
        /// Sends the full set of portal ids wrapped in PortalUserGroupPortalsDTO; whether this
        /// replaces or adds to the group's current portals is decided by the service.
        /// </summary>
        public void UpdateGroupPortals(int groupId, IEnumerable<int> portalIds)
        {
            this.CommandCenterProxy.ExecutePutRequest($"reports/groups/{groupId}/portals", Token, new PortalUserGroupPortalsDTO { PortalIds = portalIds });
        }
        #endregion

        #region Users
        public int CreateUser(PortalUserDTO user)
        {
            return this.CommandCenterProxy.ExecutePostRequest<PortalUserDTO>($"reports/users", Token, user).Id;
        }

        public void UpdateUser(int id, PortalUserDTO user)
        {
            this.CommandCenterProxy.ExecutePutRequest($"reports/users/{id}", Token, user);
        }

        public void DeleteUser(int id)
        {
            this.CommandCenterProxy.ExecuteDeleteRequest($"reports/users/{id}", Token);
        }

        /// <summary>
        /// The three user-assignment methods share one shape: the id list, or the rights as strings
        /// in UpdateUserRights, is wrapped in its own DTO and PUT to a sub-path of the user.
        /// </summary>
        public void UpdateUserPortals(int userId, IEnumerable<int> portalIds)
        {
            this.CommandCenterProxy.ExecutePutRequest($"reports/users/{userId}/portals", Token, new PortalUserPortalsDTO { PortalIds = portalIds });
        }

        public void UpdateUserGroups(int userId, IEnumerable<int> groupIds)
        {
            this.CommandCenterProxy.ExecutePutRequest($"reports/users/{userId}/groups", Token, new PortalUserUserGroupsDTO { GroupIds = groupIds });
        }

        public void UpdateUserRights(int userId, IEnumerable<string> userRights)
        {
            this.CommandCenterProxy.ExecutePutRequest($"reports/users/{userId}/rights", Token, new PortalUserRightsDTO { Rights = userRights});
        }
        #endregion
    }
}
