/*
 * Lists the roles of a directory-server group. It first confirms the group exists in the
 * directory, then maps the directory id to a USM id and reads that group's roles from the USM
 * layer.
 */
using CommandCenter.API.Definition.Users;
using CommandCenter.WebAPI.Filters;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;

namespace CommandCenter.WebAPI.Controllers.Users
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class GroupRolesController : BaseApiController
    {
        [HttpResponseContentType(typeof(Role))]
        [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
        [AuthorizeFeature(Torrira.Data.CCWFeature.CAN_USE_USM)]
        public System.Net.Http.HttpResponseMessage Get(int groupId)
        {
            // Starts empty, so an unknown group yields 200 OK with an empty list rather than null.
            IEnumerable<Role> result = Enumerable.Empty<Role>();

            var groupInDS = CurrentIdentity.DirectoryServerClient.GetGroup((uint)groupId);
            if (groupInDS != null)
            {
                // The directory id is converted with the constant 10009u before the USM lookup.
                // The first table of the returned DataSet must carry RoleId and RoleName columns.
                var ds = Torrira.USM.Business.USMGroup.GetGroupRoles((ulong)APIHelper.GetUSMIdFromDirectoryServerId(groupId, 10009u));
                // The projection is lazy, so the rows are read only when the response content is
                // enumerated.
                result = ds.Tables[0].AsEnumerable()
                     .Select(r => new Role
                     {
                         Id = Convert.ToInt32(r["RoleId"]),
                         Name = Convert.ToString(r["RoleName"])
                     });
            }
            return Request.CreateResponse(HttpStatusCode.OK, result);
        }
    }
}
