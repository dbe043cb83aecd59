/*
 * Maps the MarketSight "me" response into partner, current account and user objects.
 */
using System.Runtime.Serialization;

namespace Evsano.API.DTO
{
    [DataContract]
    public class MarketSightMe
    {
        [DataMember(Name = "partner")]
        public MarketSightPartner Partner { get; set; }

        /// <summary>
        /// The C# name Account is bound to the JSON field "currentAccount".
        /// </summary>
        [DataMember(Name = "currentAccount")]
        public MarketSightAccount Account { get; set; }

        [DataMember(Name = "user")]
        public MarketSightUser User { get; set; }
    }
}
