/*
 * Object a user holds permissions on, with parent id, name, type number, type name and its list of
 * permissions.
 */
using System.Collections.Generic;

namespace Torrira.Telephony.Dashboard.Core.Model.API
{
    public class PermissionObject
    {
        public int ParentId { get; set; }

        public int Id { get; set; }

        public string Name { get; set; }

        public int USMType { get; set; }

        public string TypeName { get; set; }

        public IEnumerable<Permission> Permissions { get; set; }
    }
}
