/*
 * Forwards user, group and reporting-portal administration calls to the command center through a
 * CommandCenterProxy, using its system-level GET, POST and PUT requests. Every public method
 * passes the caller's contextId and context together with the Token property. Token reads the
 * session-scoped token on each access and falls back to a system token when that value is absent.
 * Read methods receive JSON text from the proxy and deserialize it with Json.NET into DTO
 * sequences or id lists. Create methods return the Id of the object that the proxy's POST call
 * hands back. Instances come only from the static Create method, because the constructor is
 * private.
 */
using Evsano.API;
using Evsano.API.MultiMode;
using Evsano.API.MultiMode.DTO;
using Evsano.API.Reporting;
using Evsano.Data.Facades;
using Evsano.Framework;
using Evsano.Framework.Security;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Evsano.Data.Facades.MultiMode
{
    public class MultiModeSynchronizationFacade : IMultiModeSynchronizationFacade
    {
        /// <summary>
        /// Session store consulted on every Token read; it is the same provider object that is also
        /// handed to the proxy.
        /// </summary>
        private Torrira.StateManagement.IStateProvider session;
        /// <summary>
        /// Built once in the constructor and shared by every request method of this facade.
        /// </summary>
        private CommandCenterProxy proxy;

        private const string SystemSettingsCacheKey = "MultiModeSystemSettings";

        /// <summary>
        /// Factory entry point; the three providers are passed straight to the private constructor,
        /// so callers cannot build the facade any other way.
        /// </summary>
        public static IMultiModeSynchronizationFacade Create(Torrira.StateManagement.IStateProvider stateProvider,
                                                             Torrira.StateManagement.IContextInfoProvider contextInfoProvider,
                                                             Torrira.StateManagement.IStateProvider sessionProvider)
        {
            MultiModeSynchronizationFacade multiModeService = new MultiModeSynchronizationFacade(stateProvider, contextInfoProvider, sessionProvider);
            return multiModeService;
        }

        private MultiModeSynchronizationFacade(Torrira.StateManagement.IStateProvider stateProvider, Torrira.StateManagement.IContextInfoProvider contextInfoProvider, Torrira.StateManagement.IStateProvider sessionProvider)
        {
            this.session = sessionProvider;
            this.proxy = new CommandCenterProxy(stateProvider, contextInfoProvider, sessionProvider);
        }

        /// <summary>
        /// Resolved anew on each request rather than cached, so a token stored in the session after
        /// construction is used from the next call on. A null session value and an empty one both
        /// fall through to the system token.
        /// </summary>
        protected string Token
        {
            get
            {
                var token = session.GetValue<string>("CommandCenterToken");
                if (!string.IsNullOrEmpty(token))
                {
                    return token;
                }
                return SecurityTicketEncrypter.Instance.GetSystemTokenForCommandCenter();
            }
        }

        #region User & Groups

        /// <summary>
        /// Returns every group in the given context; the overload below narrows this to the groups
        /// of one user via users/{userId}/groups.
        /// </summary>
        public IEnumerable<UserGroupDTO> GetUserGroups(int contextId, string context)
        {
            var response = this.proxy.ExecuteSystemGetRequest("groups/", this.Token, contextId, context);
            return JsonConvert.DeserializeObject<IEnumerable<UserGroupDTO>>(response);
        }

        public IEnumerable<UserGroupDTO> GetUserGroups(int contextId, string context, int userId)
        {
            var response = this.proxy.ExecuteSystemGetRequest($"users/{userId}/groups", this.Token, contextId, context);
            return JsonConvert.DeserializeObject<IEnumerable<UserGroupDTO>>(response);
        }

        /// <summary>
        /// Only the Id of the object returned by the POST is kept; the rest of the response is
        /// dropped.
        /// </summary>
        public int CreateUserGroup(int contextId, string context, API.MultiMode.DTO.UserGroupDTO group)
        {
            var data = this.proxy.ExecuteSystemPostRequest("groups", this.Token, group, contextId, context);
            return data.Id;
        }

        public IEnumerable<UserDTO> GetUsers(int contextId, string context)
        {
            var response = this.proxy.ExecuteSystemGetRequest($"users/", this.Token, contextId, context);
            return JsonConvert.DeserializeObject<IEnumerable<UserDTO>>(response);
        }

        /// <summary>
        /// Deserializes into alias map entries rather than UserDTO objects, although the path sits
        /// under users/.
        /// </summary>
        public IEnumerable<UserAliasMapDTO> GetUsersAliases(int contextId, string context)
        {
            var response = this.proxy.ExecuteSystemGetRequest($"users/aliases/", this.Token, contextId, context);
            return JsonConvert.DeserializeObject<IEnumerable<UserAliasMapDTO>>(response);
        }

        public int CreateUser(int contextId, string context, UserDTO user)
        {
            var data = this.proxy.ExecuteSystemPostRequest("users", this.Token, user, contextId, context);
            return data.Id;
        }

        /// <summary>
        /// Sends the bare list of group ids as the POST body and ignores the result, unlike the
        /// reporting updates below, which use PUT with a wrapper DTO.
        /// </summary>
        public void UpdateUserGroups(int contextId, string context, int userId, IEnumerable<int> groupIds)
        {
            var data = this.proxy.ExecuteSystemPostRequest($"users/{userId}/groups", this.Token, groupIds, contextId, context);
        }

        #endregion

        #region Reporting

        /// <summary>
        /// Reporting methods follow the same pairing as above: a GET under reports/ deserialized
        /// into a list, and a POST whose returned Id is handed back.
        /// </summary>
        public IEnumerable<CompanyDTO> GetCompanies(int contextId, string context)
        {
            var response = this.proxy.ExecuteSystemGetRequest("reports/companies", this.Token, contextId, context);
            return JsonConvert.DeserializeObject<IEnumerable<CompanyDTO>>(response);
        }

        public int CreateCompany(int contextId, string context, CompanyDTO company)
        {
            var data = this.proxy.ExecuteSystemPostRequest("reports/companies", this.Token, company, contextId, context);
            return data.Id;
        }

        public IEnumerable<PortalDTO> GetPortals(int contextId, string context)
        {
            var response = this.proxy.ExecuteSystemGetRequest("reports/portals", this.Token, contextId, context);
            return JsonConvert.DeserializeObject<IEnumerable<PortalDTO>>(response);
        }

        public int CreatePortal(int contextId, string context, PortalDTO portal)
        {
            var data = this.proxy.ExecuteSystemPostRequest("reports/portals", this.Token, portal, contextId, context);
            return data.Id;
        }

        public IEnumerable<PortalUserGroupDTO> GetGroups(int contextId, string context)
        {
            var response = this.proxy.ExecuteSystemGetRequest("reports/groups", this.Token, contextId, context);
            return JsonConvert.DeserializeObject<IEnumerable<PortalUserGroupDTO>>(response);
        }

        public int CreateGroup(int contextId, string context, PortalUserGroupDTO group)
        {
            var data = this.proxy.ExecuteSystemPostRequest("reports/groups", this.Token, group, contextId, context);
            return data.Id;
        }

        /// <summary>
        /// The endpoint answers with a wrapper object, so only its PortalIds list is returned to
        /// the caller.
        /// </summary>
        public IEnumerable<int> GetGroupPortals(int contextId, string context, int groupId)
        {
            var data = this.proxy.ExecuteSystemGetRequest($"reports/groups/{groupId}/portals", this.Token, contextId, context);
            return JsonConvert.DeserializeObject<PortalUserGroupPortalsDTO>(data).PortalIds;
        }

        /// <summary>
        /// Wraps the ids in the same DTO type that GetGroupPortals reads, so a list read there can
        /// be edited and sent back here; for example ids [3, 7] go out with a PUT as PortalIds =
        /// [3, 7].
        /// </summary>
        public void UpdateGroupPortals(int contextId, string context, int groupId, IEnumerable<int> portalIds)
        {
            this.proxy.ExecuteSystemPutRequest($"reports/groups/{groupId}/portals", this.Token, new PortalUserGroupPortalsDTO { PortalIds = portalIds }, contextId, context);
        }

        public IEnumerable<PortalUserDTO> GetPortalUsers(int contextId, string context)
        {
            var response = this.proxy.ExecuteSystemGetRequest("reports/users", this.Token, contextId, context);
            return JsonConvert.DeserializeObject<IEnumerable<PortalUserDTO>>(response);
        }

        public int CreatePortalUser(int contextId, string context, PortalUserDTO user)
        {
            var data = this.proxy.ExecuteSystemPostRequest("reports/users", this.Token, user, contextId, context);
            return data.Id;
        }

        /// <summary>
        /// Same wrapper pattern as the group portals: the user's portal ids are unwrapped from
        /// PortalUserPortalsDTO.
        /// </summary>
        public IEnumerable<int> GetPortalUserPortals(int contextId, string context, int userId)
        {
            var data = this.proxy.ExecuteSystemGetRequest($"reports/users/{userId}/portals", this.Token, contextId, context);
            return JsonConvert.DeserializeObject<PortalUserPortalsDTO>(data).PortalIds;
        }

        public void UpdatePortalUserPortals(int contextId, string context, int userId, IEnumerable<int> portalIds)
        {
            this.proxy.ExecuteSystemPutRequest($"reports/users/{userId}/portals", this.Token, new PortalUserPortalsDTO { PortalIds = portalIds }, contextId, context);
        }

        /// <summary>
        /// Reads group ids for a reporting user from a PortalUserUserGroupsDTO;
        /// UpdatePortalUserGroups below sends the same shape back with a PUT.
        /// </summary>
        public IEnumerable<int> GetPortalUserGroups(int contextId, string context, int userId)
        {
            var data = this.proxy.ExecuteSystemGetRequest($"reports/users/{userId}/groups", this.Token, contextId, context);
            return JsonConvert.DeserializeObject<PortalUserUserGroupsDTO>(data).GroupIds;
        }

        public void UpdatePortalUserGroups(int contextId, string context, int userId, IEnumerable<int> groupIds)
        {
            this.proxy.ExecuteSystemPutRequest($"reports/users/{userId}/groups", this.Token, new PortalUserUserGroupsDTO { GroupIds = groupIds }, contextId, context);
        }

        /// <summary>
        /// Rights come back as strings inside PortalUserRightsDTO, and this facade only reads them.
        /// </summary>
        public IEnumerable<string> GetPortalUserRights(int contextId, string context, int userId)
        {
            var data = this.proxy.ExecuteSystemGetRequest($"reports/users/{userId}/rights", this.Token, contextId, context);
            return JsonConvert.DeserializeObject<PortalUserRightsDTO>(data).Rights;
        }

        #endregion
    }
}
