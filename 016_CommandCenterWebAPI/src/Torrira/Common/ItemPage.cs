namespace Torrira.Common.Enums
{
    /// <summary>Directory Server page kinds of a context that the Web API reads.</summary>
    public enum ItemPage : uint
    {
        /// <summary>The context's security settings (LDAP domain controller, SAML).</summary>
        ContextSecurity = DirectoryServer.DirSrvCDLL.KIND_LDAP_GENERAL_SETTINGS,
        /// <summary>The context's USM page: its USM id and the lock-out settings (MaxLoginAttempts, LockedOutPeriod).</summary>
        ContextAppSettings = DirectoryServer.DirSrvCDLL.KIND_USMCONTEXT
    }
}
