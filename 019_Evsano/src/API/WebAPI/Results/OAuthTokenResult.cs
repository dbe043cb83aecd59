/*
 * Token response whose DataMember names map the PascalCase properties onto the snake_case OAuth
 * 2.0 fields token_type, access_token, refresh_token and expires_in.
 */
using System.Runtime.Serialization;

namespace Evsano.API.WebAPI.Results
{
    [DataContract]
    public class OAuthTokenResult
    {
        [DataMember(Name = "token_type")]
        public string TokenType { get; set; }

        [DataMember(Name = "access_token")]
        public string AccessToken { get; set; }

        [DataMember(Name = "refresh_token")]
        public string RefreshToken { get; set; }

        /// <summary>
        /// In OAuth 2.0, expires_in is the access token lifetime in seconds.
        /// </summary>
        [DataMember(Name = "expires_in")]
        public int ExpiresIn { get; set; }
	}
}
