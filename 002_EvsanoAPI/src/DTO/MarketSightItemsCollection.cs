/*
 * Wraps a MarketSight list response. Count and TotalCount come from separate JSON fields, Items
 * holds the entries and ObjectType holds the "object" field.
 */
using System.Runtime.Serialization;

namespace Evsano.API.DTO
{
    [DataContract]
    public class MarketSightItemsCollection<T> 
    {
        [DataMember(Name = "count")]
        public int Count { get; set; }

        [DataMember(Name = "totalCount")]
        public int TotalCount { get; set; }

        [DataMember(Name = "items")]
        public T[] Items { get; set; }

        [DataMember(Name = "object")]
        public string ObjectType { get; set; }
    }
}
