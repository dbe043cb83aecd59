using System;
using System.DirectoryServices;
using System.Linq;
using System.Runtime.InteropServices;

namespace Torrira.USM.LDAP
{
    [Guid("5A8F1554-1068-4499-A1BA-73F39C26AA7E")]
    public interface ILdapAuthentication
    {
        string Domain { get; set; }


        int AuthenticateUserToDomain(string _username, string _pwd);      
    }

    public class LdapAuthentication : ILdapAuthentication
    {

        private enum Results
        {
            ErrorUnknown = 28,
            NonExistingDomain = 23,
            Success = 0,
        }
        private const string LDAP_PREFIX = "LDAP://";
        public const int RESULT_ERRORUNKNOWN = 28;
        public const int RESULT_NONEXISTINGDOMAIN = 23;
        public const int RESULT_SUCCESS = 0;

        /// <summary>Error codes returned by the COM exception
        /// neccessary because an authentication attempt using a wrong password
        /// does not return -1, but a COM exception instead
        /// </summary>
        public const int RESULT_BADPASSWORD = 21;
        /// <summary>
        /// Bad password, bad user name and bad domain name all share the value 21, so callers
        /// cannot tell these cases apart.
        /// </summary>
        public const int RESULT_BADUSERNAME = 21;
        public const int RESULT_BADDOMAINNAME = 21;

        private string _domain;

        public string Domain
        {
            get { return _domain; }
            // Assigning null throws here, and DomainControlPath also requires Domain to be set
            // first.
            set { _domain = value.Trim(); }
        }

        public string DomainControlPath
        {
            get
            {
                if (Domain.StartsWith(LDAP_PREFIX))
                    return Domain;
                return LDAP_PREFIX + Domain;
            }
        }

        /// <summary>Authenticate user to domain
        /// </summary>
        /// 
        /// <param name="_username">
        /// Username against domain controller
        /// </param>
        /// 
        /// <param name="_pwd">
        /// Password of user, a null or empty password is reported as a wrong password
        /// </param>
        /// 
        /// <returns>
        /// The result as an integer, can range from
        /// 
        ///  0 success
        /// 21 wrong password, unknown user or domain not found
        /// 
        /// 28 other errors
        /// </returns>
        public int AuthenticateUserToDomain(string _username, string _pwd)
        {
            // An empty password is rejected before binding, so a sign-in with no password is never
            // attempted.
            if (string.IsNullOrEmpty(_pwd))
                return RESULT_BADPASSWORD;

            // Domain is prepended as a down-level name, e.g. "CORP" and "jdoe" give "CORP\jdoe".
            string strUser = this.Domain + "\\" + _username;
            DirectoryEntry entry = new DirectoryEntry(this.DomainControlPath, strUser, _pwd, AuthenticationTypes.Secure);
            try
            {
                // Reading NativeObject forces the bind with the supplied credentials; constructing
                // the DirectoryEntry alone does not contact the server.
                var test = entry.NativeObject;

                return RESULT_SUCCESS;
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                // Each HRESULT tested below maps to code 21; any other COMException is rethrown
                // rather than mapped to 28, because the catch-all below does not see exceptions
                // thrown from this handler.
                if (ex.ErrorCode == -2147023570)
                    return RESULT_BADPASSWORD;

                if (ex.ErrorCode == -2146893044)
                    // Unknown user or wrong password
                    return RESULT_BADUSERNAME;

                if (ex.ErrorCode == -2147016646)
                    // domain not found
                    return RESULT_BADDOMAINNAME;
                throw;
            }
            catch (Exception)
            {
                return (int)RESULT_ERRORUNKNOWN;
            }
        }
    }

}
