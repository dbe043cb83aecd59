using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evsano.API.DTO
{
    /// <summary>
    /// A dataset as returned by the external service.
    /// </summary>
    [DataContract]
    public class MarketSightDataset
    {
        [DataMember(Name = "id")]
        public string Id { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }
    }

    /// <summary>
    /// A file that a job produced, as returned by the external service.
    /// </summary>
    [DataContract]
    public class MarketSightJobBlob
    {
        [DataMember(Name = "id")]
        public string Id { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }
    }

    /// <summary>
    /// Only the partner name is mapped.
    /// </summary>
    [DataContract]
    public class MarketSightPartner
    {
        [DataMember(Name = "name")]
        public string Name { get; set; }
    }

    /// <summary>
    /// A portal user linked to MarketSight.
    /// </summary>
    public class MarketSightUserDTO
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}
