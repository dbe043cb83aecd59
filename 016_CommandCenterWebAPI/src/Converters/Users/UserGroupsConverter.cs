/*
 * Builds user group, user and role models from directory tables. Group conversion drops the
 * reserved group by name, then reads each group's page properties from the directory server to get
 * its USM id and its Acuity sync flag. That flag decides AcuitySync, and the USM id decides
 * whether the group is a system group. All three methods return deferred sequences, so table reads
 * and server calls happen during enumeration.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommandCenter.API.Definition.Users;
using DirectoryServer;
using Torrira.Common.Collections;
using Torrira.USM.Business;

namespace CommandCenter.WebAPI.Converters.Users
{
    public class UserGroupsConverter : DataTableConverter
    {
        public static IEnumerable<UserGroup> Convert(DataTable dt, DirectoryServerClient dsc)
        {
            // skip "_Reserved_Torrira_Users_PG_1963_" item
            foreach (var row in dt.Select("Name<>'_Reserved_Torrira_Users_PG_1963_'"))
            {
                uint id = row.Field<uint>("ID");
                // One server call per remaining row; the property page id is passed as given.
                ISortedListEx itemProperties = dsc.GetItemPageProperties(id, 10009u);

                // A group without a USMId property is treated as id 0 before the system group
                // check.
                int usmId = itemProperties.GetIntValue("USMId", 0);
                // Only the text "true" in any letter case enables sync; a missing property falls
                // back to "false".
                bool syncAcuity = itemProperties.GetStringValue("ACUITY_SYNC_USERS", "false")
                                                .Equals("true", System.StringComparison.InvariantCultureIgnoreCase);

                yield return new UserGroup
                {
                    Id = (int)id,
                    Name = row.Field<string>("Name"),
                    AcuitySync = syncAcuity,
                    IsSystemGroup = USMGroup.IsSystemUserGroup(usmId)
                };
            }
        }

        public static IEnumerable<User> ConvertUsers(DataTable dt)
        {
            return dt.AsEnumerable().Cast<DataRow>().Select(row => new User
            {
                Id = (int)row.Field<uint>("ID"),
                UserName = row.Field<string>("Name")
            });
        }

        public static IEnumerable<Role> ConvertRoles(DataTable dt)
        {
            return dt.AsEnumerable().Cast<DataRow>().Select(row => new Role
            {
                Id = (int)row.Field<long>("RoleId"),
                Name = row.Field<string>("RoleName"),
                IsSystemRole = row.Field<bool>("SystemRole")
            });
        }
    }

}
