/*
 * Holds a MarketSight account's name, read from the "name" field.
 */
using System.Runtime.Serialization;

namespace Evsano.API.DTO
{
    [DataContract]
    public class MarketSightAccount
    {
        [DataMember(Name = "name")]
        public string Name { get; set; }
    }
}
