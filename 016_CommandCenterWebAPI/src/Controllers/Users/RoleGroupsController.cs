/*
 * Reads and replaces the set of user groups that hold a USM role. Get maps each USM group id back
 * to a directory-server id. Put takes directory-server ids, converts them to USM ids and compares
 * them with the current holders. For each affected group it reads the group's role list through
 * GetGroupRolesIds, adds or removes the role, and writes the list back through AddRolesToGroup.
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
using Torrira.Agent.UIHelper.Extensions;

namespace CommandCenter.WebAPI.Controllers.Users
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class RoleGroupsController : BaseApiController
    {
        [HttpResponseContentType(typeof(UserGroup))]
        [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
        [AuthorizeFeature(Torrira.Data.CCWFeature.CAN_USE_USM)]
        public System.Net.Http.HttpResponseMessage Get(int roleId)
        {
            // Left null when the USM call returns no DataSet or no table, so the response body is
            // then null rather than an empty array.
            IEnumerable<UserGroup> result = null;

            var ds = Torrira.USM.Business.USMRole.GetGroupHavingRole((ulong)roleId);
            if (ds != null && ds.Tables.Count > 0)
            {
                // USM group ids arrive as Int64, are narrowed to int and mapped back with the
                // constant 5u. ToArray reads all rows before the response is created.
                result = ds.Tables[0].AsEnumerable()
                    .Select(row => new UserGroup { Id = APIHelper.GetDirectoryServerIdFromUSMId((int)row.Field<Int64>("GroupId"), 5u), Name = row.Field<string>("GroupName") })
                    .ToArray();
            }

            return Request.CreateResponse(HttpStatusCode.OK, result);
        }

        [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
        [AuthorizeFeature(Torrira.Data.CCWFeature.CAN_USE_USM)]
        public System.Net.Http.HttpResponseMessage Put(int roleId, [FromBody()]int[] groupIds)
        {
            // This is a lazy sequence, so it is re-evaluated by each Except that uses it.
            var usmGroupIds = groupIds.Select(i => APIHelper.GetUSMIdFromDirectoryServerId(i, 10009u));
            // Read up front so the removal loop can keep system user groups when the role is a
            // system role.
            var isSystemRole = Torrira.USM.Business.USMRole.GetRole((ulong)roleId).GetFirstRow().SafeRead<bool>("SystemRole");
            var ds = Torrira.USM.Business.USMRole.GetGroupHavingRole((ulong)roleId);
            IEnumerable<int> oldUsmGroupIds = null;

            if (ds != null && ds.Tables.Count > 0)
            {
                // Also lazy, so the same rows are projected again by each later Except.
                oldUsmGroupIds = ds.Tables[0].AsEnumerable().Select(g => (int)g.Field<Int64>("GroupId"));
            }

            // Selects groups that are requested but do not yet hold the role. Example: requested
            // ids map to USM {4, 7} and the current holders are {7, 9}, so {4} is added.
            var groupIdsToAdd = oldUsmGroupIds != null ? usmGroupIds.Except(oldUsmGroupIds) : groupIds;
            foreach (var gid in groupIdsToAdd)
            {
                var id = (ulong)gid;
                // The group's existing roles are read and the new role is appended, and that whole
                // list is passed to AddRolesToGroup.
                var rolesIds = GetGroupRolesIds(id).ToList();
                rolesIds.Add((ulong)roleId);
                Torrira.USM.Business.USMGroup.AddRolesToGroup(id, rolesIds.ToArray(), true, CurrentIdentity.DirectoryServerClient, out string failingObject);
            }

            // Selects holders that are no longer requested; with the example above this is {9}.
            var removedGroupIds = oldUsmGroupIds != null ? oldUsmGroupIds.Except(usmGroupIds) : null;

            if (removedGroupIds != null && removedGroupIds.Count() > 0)
            {
                // Remove Roles
                foreach (var dsId in removedGroupIds)
                {
                    var gid = (ulong)dsId;

                    // Don't Remove SysAdmin from Users if the Role is System
                    if (!(isSystemRole && Torrira.USM.Business.USMGroup.IsSystemUserGroup((long)gid)))
                    {
                        // The role is taken out of the group's current list and the rest is
                        // written back. List.Remove drops only the first matching entry.
                        var rolesIds = GetGroupRolesIds(gid).ToList();
                        rolesIds.Remove((ulong)roleId);
                        Torrira.USM.Business.USMGroup.AddRolesToGroup(gid, rolesIds.ToArray(), true, CurrentIdentity.DirectoryServerClient, out _);
                    }
                }
            }
            return Request.CreateResponse(HttpStatusCode.OK);
        }

        /// <summary>
        /// Returns the group's RoleId values as ulong, or null when the USM call yields no DataSet
        /// or no table.
        /// </summary>
        private IEnumerable<ulong> GetGroupRolesIds(ulong groupId)
        {
            var ds = Torrira.USM.Business.USMGroup.GetGroupRoles(groupId);
            IEnumerable<ulong> result = null;

            if (ds != null && ds.Tables.Count > 0)
            {
                result = ds.Tables[0].AsEnumerable()
                    .Select(g => (ulong)g.Field<Int64>("RoleId")).ToList();
            }
            return result;
        }
    }
}
