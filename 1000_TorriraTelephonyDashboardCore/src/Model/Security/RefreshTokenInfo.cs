/*
 * A refresh token with the user it was issued to and its expiry time.
 */
using System;

namespace Torrira.Telephony.Dashboard.Core.Model.Security
{
    public class RefreshTokenInfo
    {
        public string RefreshToken { get; set; }

        public string UserName { get; set; }

        public DateTime Expires { get; set; }
    }
}
