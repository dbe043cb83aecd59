/*
 * Maps a MarketSight job from JSON: its id, name, type, target, blobs, progress, result and the
 * times it was submitted, started and stopped.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evsano.API.DTO
{

    [DataContract]
    public class MarketSightJob
    {
        [DataMember(Name = "id")]
        public string Id { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "blobs")]
        public List<MarketSightJobBlob> Blobs { get; set; }

        [DataMember(Name = "type")]
        public string Type { get; set; }

        [DataMember(Name = "target")]
        public string Target { get; set; }

        /// <summary>
        /// The time fields are non-nullable DateTime, so a field missing from the JSON leaves the
        /// default value rather than null.
        /// </summary>
        [DataMember(Name = "submitted")]
        public DateTime Submitted { get; set; }

        [DataMember(Name = "started")]
        public DateTime Started { get; set; }

        [DataMember(Name = "stopped")]
        public DateTime Stopped { get; set; }

        /// <summary>
        /// Progress is read as a float, and its range is not checked here.
        /// </summary>
        [DataMember(Name = "progress")]
        public float Progress { get; set; }

        [DataMember(Name = "result")]
        public string Result { get; set; }

        [DataMember(Name = "object")]
        public string ObjectType { get; set; }
    }
}
