/*
 * A user's administrator flag, permission objects, and top group ids keyed by string.
 */
using System.Collections.Generic;

namespace Torrira.Telephony.Dashboard.Core.Model.API
{
    public class UserPermissions
    {
        public bool IsAdministrator { get; set; }

        public IEnumerable<PermissionObject> PermissionObjects { get; set; }

        public IDictionary<string, int> TopGroupIds { get; set; }
    }
}
