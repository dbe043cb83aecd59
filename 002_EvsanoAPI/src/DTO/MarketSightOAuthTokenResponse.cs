/*
 * Maps a MarketSight token response: numeric user, partner and partner-user ids, with the token
 * type and access token read from snake_case fields.
 */
using System.Runtime.Serialization;

namespace Evsano.API.DTO
{
    [DataContract]
    public class MarketSightOAuthTokenResponse
    {
        [DataMember(Name = "userId")]
        public int UserId { get; set; }

        [DataMember(Name = "partnerId")]
        public int PartnerId { get; set; }

        [DataMember(Name = "partnerUserId")]
        public int PartnerUserId { get; set; }

        [DataMember(Name = "token_type")]
        public string TokenType { get; set; }

        [DataMember(Name = "access_token")]
        public string AccessToken { get; set; }
    }
}
