/*
 * Builds the request body for creating a MarketSight dataset: the account, name, description and
 * folder path, plus the external source details held in MarketSightExternalDatasetIn.
 */
using System.Runtime.Serialization;

namespace Evsano.API.DTO
{
    [DataContract]
    public class MarketSightDatasetIn
    {
        [DataMember(Name = "account")]
        public string Account { get; set; }

        [DataMember(Name = "external")]
        public MarketSightExternalDatasetIn External { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }
        [DataMember(Name = "description")]
        public string Description { get; set; }

        [DataMember(Name = "folderPath")]
        public string[] FolderPath { get; set; }
    }
}
