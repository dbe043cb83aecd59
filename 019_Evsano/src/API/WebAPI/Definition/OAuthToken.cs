/*
 * Carries an OAuth request payload; its data-member names map the properties to the snake_case
 * keys scope, code, client_id and grant_type.
 */
using System.Runtime.Serialization;

namespace Evsano.API.WebAPI.Definition
{
    [DataContract]
    public class OAuthToken
    {
        [DataMember(Name = "scope")]
        public string Scope { get; set; }

        [DataMember(Name = "code")]
        public string Code { get; set; }

        [DataMember(Name = "client_id")]
        public string ClientId { get; set; }

        [DataMember(Name = "grant_type")]
        public int GrantType { get; set; }
    }
}
