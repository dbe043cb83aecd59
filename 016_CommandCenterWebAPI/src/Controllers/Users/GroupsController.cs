/*
 * Lists the user groups of the working company from the directory server and converts them to API
 * user groups. When asked, it also fills each group's Users with that group's direct members and
 * alias members. The converted list is materialized with ToArray before the loop, so the Users
 * assignments land on the same objects that are serialized.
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
    public class GroupsController : BaseApiController
    {
        /// <summary>
        /// Gets all user groups
        /// </summary>
        /// <param name="includeUsers">Whether or not to include user information</param>
        /// <returns>All user groups</returns>
        [HttpResponseContentType(typeof(CommandCenter.API.Definition.Users.UserGroup))]
        [AuthorizeSecurityRole(SecurityRole.Client, SecurityRole.System)]
        public HttpResponseMessage Get(bool includeUsers = false)
        {
            // Stays null when the directory returns no data list or no table, so the 200 response
            // then carries a null body.
            IEnumerable<CommandCenter.API.Definition.Users.UserGroup> groups = null;
            var dataList = CurrentIdentity.DirectoryServerClient.GetUserGroups(CurrentIdentity.DirectoryServerClient.WorkingCompanyId);
            if (dataList != null && dataList.Datatable != null)
            {
                groups = UserGroupsConverter
                    .Convert(dataList.Datatable, CurrentIdentity.DirectoryServerClient)
                    .ToArray();
                if (includeUsers)
                {
                    foreach (var group in groups)
                    {
                        // Each group costs two directory calls, one for direct users and one for
                        // alias users; the two converted sequences are joined into one.
                        var groupDataList = CurrentIdentity.DirectoryServerClient.GetUsers((uint)group.Id);
                        var aliasDataList = CurrentIdentity.DirectoryServerClient.GetUsersAlias((uint)group.Id);
                        group.Users = UserGroupsConverter.ConvertUsers(groupDataList.Datatable)
                            .Concat(UserGroupsConverter.ConvertUsers(aliasDataList.Datatable));
                    }
                }
            }

            return Request.CreateResponse(HttpStatusCode.OK, groups);
        }
    }
}
