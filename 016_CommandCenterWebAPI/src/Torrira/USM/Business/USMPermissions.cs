namespace Torrira.USM.Business
{
    /// <summary>
    /// The state of a USM permission as the permission lists give it (PermState): 1 is granted
    /// explicitly, as USM's CCHierarchy numbers it; the user permission converter keeps the states up to it.
    /// </summary>
    public enum PermissionCheckResult
    {
        Permit = 1
    }

    /// <summary>
    /// Names of USM permission objects that the Command Center API looks for in a user's permission list.
    /// </summary>
    public static class USMPermissions
    {
        public static class SystemPermisions
        {
            /// <summary>The Command Center user object, whose permissions name the users a user may see.</summary>
            public const string USM_CC_USER = "USM_CC_USER";
        }
    }
}
