namespace Torrira.USM.LDAP
{
    /// <summary>The results of LdapAuthentication.AuthenticateUserToDomain by name.</summary>
    public enum AuthResults
    {
        SUCCESS = LdapAuthentication.RESULT_SUCCESS,
        BAD_USERNAME_OR_PWD = LdapAuthentication.RESULT_BADPASSWORD,
        NON_EXISTING_DOMAIN = LdapAuthentication.RESULT_NONEXISTINGDOMAIN,
        UNKNOWN_ERROR = LdapAuthentication.RESULT_ERRORUNKNOWN
    }
}
