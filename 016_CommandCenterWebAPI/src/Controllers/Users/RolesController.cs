/*
 * Lists the roles of the caller's USM context and creates new roles, both limited to Client
 * callers with the CAN_USE_USM feature. Listing converts the first table returned by GetAllRoles
 * to API roles and passes the array to GetDataTableResult, together with the caller's language and
 * the offset, limit, sort and search arguments. Creation returns 201 with the new id and a
 * Location header.
 */
using Evsano.Framework.Security;
using CommandCenter.API.Definition.Users;
using CommandCenter.WebAPI.Converters.Users;
using CommandCenter.WebAPI.Filters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using Torrira.USM.Business;

namespace CommandCenter.WebAPI.Controllers.Users
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class RolesController : BaseApiController
    {
        /// <summary>
        /// Gets the system roles
        /// </summary>
        /// <returns>System roles</returns>
        [HttpResponseContentType(typeof(CommandCenter.API.Definition.Users.Role))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeFeature("CAN_USE_USM")]
        public HttpResponseMessage Get(int? offset = null, int? limit = null, string sort = null, string search = null)
        {
            IEnumerable<CommandCenter.API.Definition.Users.Role> roles = null;
            var result = USMRole.GetAllRoles((ulong)CurrentIdentity.USMContextId, 1UL);
            if ((result != null) && (result.Tables != null))
            {
                // Only the first table of the result is converted, and ToArray fixes the list
                // before it is passed on.
                roles = UserGroupsConverter.ConvertRoles(result.Tables[0]).ToArray();
            }

            return Request.CreateResponse(roles.GetDataTableResult(CurrentIdentity.Language, offset, limit, sort, search));
        }

        /// <summary>
        /// Creates a new system role
        /// </summary>
        /// <param name="role">System role</param>
        /// <returns>Completion result</returns>
        [HttpResponseContentType(typeof(CommandCenter.API.Definition.Users.Role))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeFeature("CAN_USE_USM")]
        public HttpResponseMessage Post(CommandCenter.API.Definition.Users.Role role)
        {
            var exp = string.Empty;
            ulong roleId = 0;
            // When AddRole fails, its exp text is returned with 400.
            if (!USMRole.AddRole((ulong)CurrentIdentity.USMContextId, 1UL, role.Name, true, CurrentIdentity.DirectoryServerClient, out exp, out roleId))
            {
                return Request.CreateErrorResponse(HttpStatusCode.BadRequest, exp);
            }

            role.Id = (int)roleId;

            var response = Request.CreateResponse(HttpStatusCode.Created, role);

            // The link comes from the RoleApi route with the new id and is resolved against the
            // request URI, so a relative link becomes an absolute Location.
            var roleUrl = Url.Link("RoleApi", new { id = role.Id });
            response.Headers.Location = new Uri(Request.RequestUri, roleUrl);

            return response;
        }
    }
}
