/*
 * Reads, renames, duplicates and deletes a single role through the USMRole business layer, and
 * every action is limited to Client callers who hold the CAN_USE_USM feature. Get, Put and Post
 * first load the role with GetRole and answer 400 "Unknown role" when it is absent. The int route
 * id is cast to ulong for each call, and renamed or newly added roles use the caller's USM context
 * id.
 */
using Evsano.Framework.Security;
using CommandCenter.API.Definition.Users;
using CommandCenter.WebAPI.Filters;
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using Torrira.USM.ApplicationHierarchy;
using Torrira.USM.Business;

namespace CommandCenter.WebAPI.Controllers.Users
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class RoleController : BaseApiController
    {
        /// <summary>
        /// Gets information on a system role
        /// </summary>
        /// <param name="roleId">Id</param>
        /// <returns>Update completed</returns>
        [HttpResponseContentType(typeof(CommandCenter.API.Definition.Users.Role))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeFeature("CAN_USE_USM")]
        public HttpResponseMessage Get(int roleId)
        {
            CommandCenter.API.Definition.Users.Role role = null;
            var result = USMRole.GetRole((ulong)roleId);
            // The role is read from the first row of the first table; a missing result, table or
            // row gives 400 rather than 404.
            if ((result != null) && (result.Tables != null) && (result.Tables.Count > 0) && (result.Tables[0].Rows.Count > 0))
            {
                var row = result.Tables[0].Rows[0];
                // Id, Name and IsSystemRole come from the RoleId, RoleName and SystemRole columns.
                role = new CommandCenter.API.Definition.Users.Role
                {
                    Id = Convert.ToInt32(row["RoleId"]),
                    Name = Convert.ToString(row["RoleName"]),
                    IsSystemRole = Convert.ToBoolean(row["SystemRole"])
                };
            }
            else
                return Request.CreateErrorResponse(HttpStatusCode.BadRequest, "Unknown role");

            return Request.CreateResponse(HttpStatusCode.OK, role);
        }

        /// <summary>
        /// Updates information about a system role
        /// </summary>
        /// <param name="roleId">Id</param>
        /// <param name="role">Updated role object</param>
        /// <returns>Updated role</returns>
        [HttpResponseContentType(typeof(CommandCenter.API.Definition.Users.Role))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeFeature("CAN_USE_USM")]
        public HttpResponseMessage Put(int roleId, CommandCenter.API.Definition.Users.Role role)
        {
            var result = USMRole.GetRole((ulong)roleId);
            // The rename requires exactly one row for the id.
            if ((result == null) || (result.Tables == null) || (result.Tables[0].Rows.Count != 1))
            {
                return Request.CreateErrorResponse(HttpStatusCode.BadRequest, "Unknown role");
            }

            var exp = string.Empty;
            // Only the name is passed to UpdateRole; when it fails, the exp text becomes the body
            // of a 500. On success the response echoes the request object, so its Id is whatever
            // the client sent.
            if (!USMRole.UpdateRole((ulong)roleId, role.Name, (ulong)CurrentIdentity.USMContextId, out exp))
            {
                return Request.CreateErrorResponse(HttpStatusCode.InternalServerError, exp);
            }

            return Request.CreateResponse(HttpStatusCode.OK, role);
        }

        /// <summary>
        /// Duplicates a system role
        /// </summary>
        /// <param name="roleId">Id</param>
        /// <param name="role">Information on the new role</param>
        /// <returns>Updated role</returns>
        [HttpResponseContentType(typeof(CommandCenter.API.Definition.Users.Role))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeFeature("CAN_USE_USM")]
        public HttpResponseMessage Post(int roleId, CommandCenter.API.Definition.Users.Role role)
        {
            var result = USMRole.GetRole((ulong)roleId);
            // The source role must exist before anything is created.
            if ((result == null) || (result.Tables == null) || (result.Tables[0].Rows.Count != 1))
            {
                return Request.CreateErrorResponse(HttpStatusCode.BadRequest, "Unknown role");
            }

            var exp = string.Empty;
            ulong roleIdCreated = 0;
            // Duplication takes two steps: AddRole creates a role with the requested name in the
            // caller's USM context and returns its id, then DuplicateRole is called with the
            // source id and that new id.
            if (!USMRole.AddRole((ulong)CurrentIdentity.USMContextId, 1UL, role.Name, true, CurrentIdentity.DirectoryServerClient, out exp, out roleIdCreated))
            {
                return Request.CreateErrorResponse(HttpStatusCode.BadRequest, exp);
            }
            // The new id is written back into the request object, which becomes the body of the
            // 200 response.
            role.Id = (int)roleIdCreated;

            // On failure the new role is deleted only when its id is greater than the source id;
            // for example, with source 5 and new 12, role 12 is deleted. The 400 carries the exp
            // text left by AddRole.
            if (!USMRole.DuplicateRole((ulong)roleId, roleIdCreated, true, CurrentIdentity.DirectoryServerClient))
            {
                // Duplicating the role failed. Attempt to cleanly delete the newly created role.
                if ((int)roleIdCreated > roleId)
                {
                    USMRole.DeleteRole(roleIdCreated, true, CurrentIdentity.DirectoryServerClient);
                }

                return Request.CreateErrorResponse(HttpStatusCode.BadRequest, exp);
            }

            return Request.CreateResponse(HttpStatusCode.OK, role);
        }

        /// <summary>
        /// Deletes a system role
        /// </summary>
        /// <param name="roleId">Id</param>
        /// <returns>Update completed</returns>
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeFeature("CAN_USE_USM")]
        public HttpResponseMessage Delete(int roleId)
        {
            // The result of DeleteRole is not inspected, and 200 is returned in every case.
            USMRole.DeleteRole((ulong)roleId, true, CurrentIdentity.DirectoryServerClient);
            return Request.CreateResponse(HttpStatusCode.OK);
        }
    }
}
