/*
 * Maps a MarketSight user profile from JSON. It carries name parts, email, company, title, role,
 * status and the comped flag, and the optional tokens reuse MarketSightOAuthTokens.
 */
using System.Runtime.Serialization;

namespace Evsano.API.DTO
{

    [DataContract]
    public class MarketSightUser
    {
        [DataMember(Name = "userName")]
        public string UserName { get; set; }

        [DataMember(Name = "firstName")]
        public string FirstName { get; set; }

        [DataMember(Name = "middleName")]
        public string MiddleName { get; set; }

        [DataMember(Name = "lastName")]
        public string LastName { get; set; }

        [DataMember(Name = "email")]
        public string Email { get; set; }

        [DataMember(Name = "company")]
        public string Company { get; set; }

        [DataMember(Name = "title")]
        public string Title { get; set; }

        /// <summary>
        /// ExpirationDate is read as a string, not a DateTime, so it is not parsed when the JSON is
        /// read.
        /// </summary>
        [DataMember(Name = "expirationDate")]
        public string ExpirationDate { get; set; }

        [DataMember(Name = "role")]
        public string Role { get; set; }

        [DataMember(Name = "status")]
        public string Status { get; set; }

        [DataMember(Name = "comped")]
        public bool Comped { get; set; }

        /// <summary>
        /// Here the current and home accounts are plain strings, while MarketSightMe reads
        /// "currentAccount" as a MarketSightAccount object.
        /// </summary>
        [DataMember(Name = "currentAccount")]
        public string CurrentAccount { get; set; }

        [DataMember(Name = "homeAccount")]
        public string HomeAccount { get; set; }

        /// <summary>
        /// ObjectType is bound to the JSON field "object".
        /// </summary>
        [DataMember(Name = "object")]
        public string ObjectType { get; set; }

        [DataMember(Name = "id")]
        public string Id { get; set; }

        [DataMember(Name = "tokens")] 
        public MarketSightOAuthTokens Tokens { get; set; }
    }
}
