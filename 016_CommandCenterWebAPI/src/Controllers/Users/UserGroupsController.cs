/*
 * Lists the groups that contain a given user by reading the user's parent lists from the directory
 * server and converting them with UserGroupsConverter.
 */
using Evsano.Framework.Security;
using CommandCenter.API.Definition.Users;
using CommandCenter.WebAPI.Converters.Users;
using CommandCenter.WebAPI.Filters;
using DirectoryServer;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;

namespace CommandCenter.WebAPI.Controllers.Users
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class UserGroupsController : BaseApiController
    {
        /// <summary>
        /// Gets all groups a user is a member of
        /// </summary>
        /// <param name="userId">User id</param>
        /// <returns>User groups</returns>
        [HttpResponseContentType(typeof(CommandCenter.API.Definition.Users.UserGroup))]
        [AuthorizeSecurityRole(SecurityRole.Client, SecurityRole.System)]
        public HttpResponseMessage Get(int userId)
        {
            // Starts empty, so an unknown user id or an empty directory answer still gives 200
            // with an empty list instead of null.
            IEnumerable<CommandCenter.API.Definition.Users.UserGroup> groups = Enumerable.Empty<CommandCenter.API.Definition.Users.UserGroup>();
            // Existence is checked with GetItem before the parent lists are requested.
            if (CurrentIdentity.DirectoryServerClient.GetItem((uint)userId) != null)
            {
                var directoryGroupIds = CurrentIdentity.DirectoryServerClient.GetUserParentLists((uint)userId);
                if (directoryGroupIds != null && directoryGroupIds.Datatable != null)
                {
                    groups = UserGroupsConverter.Convert(directoryGroupIds.Datatable, CurrentIdentity.DirectoryServerClient);
                }
            }

            return Request.CreateResponse(HttpStatusCode.OK, groups);
        }
    }
}
