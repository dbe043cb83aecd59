/*
 * Declares a COM-identified contract that checks a username and password against a settable domain
 * and reports the outcome as an integer.
 */
namespace Torrira.UnifiedSecurity.Client;

using System.Runtime.InteropServices;

[Guid("5A8F1554-1068-4499-A1BA-73F39C26AA7E")]
public interface ILdapAuthentication {
    #region Properties

    string Domain { get; set; }

    #endregion Properties

    #region Public Methods and Operators

    int AuthenticateUserToDomain(string _username, string _pwd);

    #endregion Public Methods and Operators
}
