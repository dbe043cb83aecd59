/*
 * Defines three response wrappers for MarketSight dataset calls. Creating a dataset returns both
 * the dataset and a job, while copying and deleting return only the job.
 */
using System.Runtime.Serialization;

namespace Evsano.API.DTO
{
    [DataContract]
    public class MarketSightPostDatasetResult
    {
        [DataMember(Name = "dataset")]
        public MarketSightDataset Dataset { get; set; }

        [DataMember(Name = "job")]
        public MarketSightJob Job { get; set; }
    }

    [DataContract]
    public class MarketSightCopyDatasetResult
    {
        [DataMember(Name = "job")]
        public MarketSightJob Job { get; set; }
    }

    [DataContract]
    public class MarketSightDeleteDatasetResult
    {
        [DataMember(Name = "job")]
        public MarketSightJob Job { get; set; }
    }
}
