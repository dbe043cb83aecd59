/*
 * Describes the external source of a dataset. It names the partner, the data source and the
 * external id, and nests the dataset config and the OAuth tokens used for that source.
 */
using System.Runtime.Serialization;

namespace Evsano.API.DTO
{
    [DataContract]
    public class MarketSightExternalDatasetIn
    {
        [DataMember(Name = "partner")]
        public string Partner { get; set; }

        [DataMember(Name = "dataSource")]
        public string DataSource { get; set; }

        [DataMember(Name = "externalId")]
        public string ExternalId { get; set; }

        [DataMember(Name = "config")]
        public MarketSightDallaBexDatasetConfig Config { get; set; }

        [DataMember(Name = "tokens")]
        public MarketSightOAuthTokens Tokens { get; set; }
    }
}
