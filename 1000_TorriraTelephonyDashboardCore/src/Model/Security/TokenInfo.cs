/*
 * A token and its paired refresh token, both as strings.
 */
namespace Torrira.Telephony.Dashboard.Core.Model.Security
{
    public class TokenInfo
    {
        public string Token { get; set; }

        public string RefreshToken { get; set; }

    }
}
