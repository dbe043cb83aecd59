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

namespace Torrira.USM.LDAP
{
    /// <summary>The same results under the names the agent's authentication gives them.</summary>
    public enum LdapResult
    {
        LE_USER_PASS_OK = LdapAuthentication.RESULT_SUCCESS,
        LE_INVALID_CREDENTIALS = LdapAuthentication.RESULT_BADPASSWORD,
        LE_E_LOGON_FAILURE = LdapAuthentication.RESULT_BADUSERNAME,
        LE_NO_SUCH_DOMAIN = LdapAuthentication.RESULT_NONEXISTINGDOMAIN
    }
}
