/*
 * Describes a dataset copy: the target account, the folder path given as segments, and the new
 * name.
 */
using System.Runtime.Serialization;

namespace Evsano.API.DTO
{
    [DataContract]
    public class MarketSightCopyDataset
    {
        [DataMember(Name = "destinationAccount")]
        public string DestinationAccount { get; set; }

        [DataMember(Name = "folderPath")]
        public string[] FolderPath { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }
    }
}
