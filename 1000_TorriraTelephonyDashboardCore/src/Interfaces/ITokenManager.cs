using System.Security.Claims;
using Torrira.Telephony.Dashboard.Core.Model.API;
using Torrira.Telephony.Dashboard.Core.Model.Security;

namespace Torrira.Telephony.Dashboard.Core.Interfaces
{
    /// <summary>
    /// Access token handling. Renewal starts from an expired token.
    /// </summary>
    public interface ITokenManager
    {
        TokenInfo CreateToken(User user);

        TokenInfo RenewToken(TokenInfo expiredToken);

        /// <summary>
        /// validateLifetime defaults to true. Passing false lets a principal be read from an
        /// expired token. isHMAC selects the key shared with the portal instead of the dashboard's own.
        /// </summary>
        ClaimsPrincipal GetPrincipalFromToken(string token, string issuer, bool validateLifetime = true, bool isHMAC = false);
    }
}
