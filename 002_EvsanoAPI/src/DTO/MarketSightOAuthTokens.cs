/*
 * Holds an OAuth token set: type, access token, refresh token and expiry, with names matching the
 * snake_case JSON fields.
 */
using System.Runtime.Serialization;

namespace Evsano.API.DTO
{
    [DataContract]
    public class MarketSightOAuthTokens
    {
        [DataMember(Name = "token_type")]
        public string TokenType { get; set; }

        [DataMember(Name = "access_token")]
        public string AccessToken { get; set; }

        [DataMember(Name = "refresh_token")]
        public string RefreshToken { get; set; }

        /// <summary>
        /// ExpiresIn is kept as a string, so any arithmetic on it needs a parse first.
        /// </summary>
        [DataMember(Name = "expires_in")]
        public string ExpiresIn { get; set; }
    }    
}
