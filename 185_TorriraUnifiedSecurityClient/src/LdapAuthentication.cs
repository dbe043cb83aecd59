/*
 * Checks a user name and password against a directory domain by binding over LDAP, and maps the
 * outcome to integer result codes. Domain supplies both the LDAP path and the domain-qualified
 * login name, so it must be set before AuthenticateUserToDomain is called.
 */
using System;
using System.DirectoryServices;
using System.Runtime.InteropServices;

namespace Torrira.UnifiedSecurity.Client
{
    public class LdapAuthentication : ILdapAuthentication
    {
        private string _domain;

        /// <summary>
        /// Assigning null throws, since Trim is called on the value; surrounding spaces are removed
        /// before the value reaches any path.
        /// </summary>
        public string Domain { get => _domain; set => _domain = value.Trim(); }
        public string DomainControlPath
        {
            get
            {
                if (Domain.StartsWith(LDAP_PREFIX))
                {
                    return Domain;
                }
                return LDAP_PREFIX + Domain;
            }
        }

        const string LDAP_PREFIX = "LDAP://";
       
        public const int RESULT_ERRORUNKNOWN = (int)Results.ErrorUnknown;
        public const int RESULT_NONEXISTINGDOMAIN = (int)Results.NonExistingDomain;
        public const int RESULT_SUCCESS = (int)Results.Success;
        public const int RESULT_BADPASSWORD = 21;
        public const int RESULT_BADUSERNAME = 21;
        public const int RESULT_BADDOMAINNAME = 21;

        public int AuthenticateUserToDomain(string _username, string _pwd)
        {
            string domainAndUsername = Domain + @"\" + _username;
            DirectoryEntry entry = new DirectoryEntry(DomainControlPath, domainAndUsername, _pwd, AuthenticationTypes.Secure);

            try
            {
                //Bind to the native AdsObject to force authentication.
                var x = entry.NativeObject;

                return RESULT_SUCCESS;
            }
            catch (COMException ex)
            {
                if (ex.ErrorCode == -2147023570) { return RESULT_BADPASSWORD; }//"Login or password is incorrect."
                if (ex.ErrorCode == -2146893044) { return RESULT_BADUSERNAME; }
                if (ex.ErrorCode == -2147016646) { return RESULT_BADDOMAINNAME; }// "Server unavailable"
                // COM errors with other codes propagate to the caller; only non-COM exceptions
                // become RESULT_ERRORUNKNOWN.
                throw;
            }
            catch (Exception)
            {
                return RESULT_ERRORUNKNOWN;
            }
        }
        private enum Results
        {
            ErrorUnknown = 28,
            NonExistingDomain = 23,
            Success = 0
        }
    }
}
