using System;
using System.Runtime.Serialization;
using CommandCenter.API.Attributes;

namespace CommandCenter.API.Definition.System
{
    /// <summary>
    /// Contains time zone details
    /// </summary>
    [DataContract]
    public class TimeZone
    {
        /// <summary>
        /// Gets or sets the id
        /// </summary>
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the label
        /// </summary>
        [DataMember]
        [DataTableSearchable]
        public string Label { get; set; }

        /// <summary>
        /// Gets or sets the GMT bias in minutes
        /// </summary>
        [DataMember]
        public int GMTBias { get; set; }

        /// <summary>
        /// Gets or sets the DST bias in minutes
        /// </summary>
        [DataMember]
        public int DSTBias { get; set; }

        /// <summary>
        /// Gets or sets a Boolean indicating if DST is active
        /// </summary>
        [DataMember]
        public bool DSTActive { get; set; }
    }
}
