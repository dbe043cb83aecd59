/*
 * Builds permission objects from the first table of a permission data set for an authenticated
 * identity. Rows with a permission state above Permit are dropped. The remaining rows are grouped
 * by object key, parent, name, type label and USM type, so each group becomes one object listing
 * its permissions. Objects named as the USM command center user then have their id replaced by the
 * directory alias reference id when one exists.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Evsano.Framework.Security;
using CommandCenter.API.Definition.Users;
using DirectoryServer;
using Torrira.USM.Business;

namespace CommandCenter.WebAPI.Converters.Users
{
    public class UserPermissionsConverter : DataTableConverter
    {
        public static IEnumerable<PermissionObject> Convert(DataSet ds, AuthenticatedIdentity identity)
        {
            // ToArray materialises the objects so that the id changes made in the loop below
            // persist in the returned array; a deferred query would rebuild fresh objects on each
            // enumeration.
            var permissions = ds.Tables[0].Rows.Cast<DataRow>()
            // Filter not state permitted
            .Where(row => row.Field<int>("PermState") <= (int)PermissionCheckResult.Permit)
            .GroupBy(row => new
            {
                Id = row.SafeRead<int>("Key"),
                Parent = row.SafeRead<int>("ParentKey"),
                Name = row.SafeRead<string>("Name"),
                NameLabel = row.SafeRead<string>("TypeLabel"),
                USMType = row.SafeRead<int>("ObjectType")
            })
            .Select(objects => new PermissionObject
            {
                Id = objects.Key.Id,
                ParentId = objects.Key.Parent,
                Name = objects.Key.Name,
                TypeName = objects.Key.NameLabel.Replace("#", string.Empty),
                USMType = objects.Key.USMType,
                Permissions = objects.Select(row => new Permission
                {
                    Name = row.SafeRead<string>("Permission"),
                    Value = 1 // Permit
                })
            }).ToArray();

            // Checking permission of the group belongs to anther provider
            Dictionary<int, int> groupIdMapping = new Dictionary<int, int>();
            foreach (var permission in permissions.Where(x => x.Name == USMPermissions.SystemPermisions.USM_CC_USER))
            {
                // Ids already resolved are taken from the cache; for example, if 12 maps to 40, a
                // later object with id 12 becomes 40 without another server call.
                if (permission.Id > 0 && groupIdMapping.ContainsKey(permission.Id))
                {
                    permission.Id = groupIdMapping[permission.Id];
                }
                else if (permission.Id > 0)
                {
                    // Only positive ids are looked up, and only an alias that is positive and
                    // different from the id is applied and cached, so ids without such an alias
                    // are queried again each time they occur.
                    var aliasId = (int)identity.DirectoryServerClient.GetAliasReferenceId((uint)permission.Id);
                    if (aliasId > 0 && permission.Id != aliasId)
                    {
                        groupIdMapping.Add(permission.Id, aliasId);
                        permission.Id = aliasId;
                    }
                }
            }
            return permissions;
        }
    }

    public class UserMapping
    {
        public int Key { get; set; }
        public int Value { get; set; }
    }
}
