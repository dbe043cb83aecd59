/*
 * Holds dataset settings for the MarketSight request body. Note that the property id is serialized
 * under the name "localeId".
 */
using System.Runtime.Serialization;

namespace Evsano.API.DTO
{
    [DataContract]
    public class MarketSightDallaBexDatasetConfig
    {
        [DataMember(Name = "localeId")]
        public int id { get; set; }

        [DataMember(Name = "respondentTypeFilter")]
        public string respondentTypeFilter { get; set; }

        [DataMember(Name = "retrievalMode")]
        public string retrievalMode { get; set; }
    }
}
