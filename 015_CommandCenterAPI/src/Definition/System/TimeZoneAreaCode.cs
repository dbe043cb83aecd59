using System;
using System.Runtime.Serialization;
using CommandCenter.API.Attributes;

namespace CommandCenter.API.Definition.System
{
    /// <summary>
    /// Contains time zone area code details
    /// </summary>
    [DataContract]
    public class TimeZoneAreaCode
    {
        /// <summary>
        /// Gets or sets the id
        /// </summary>
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// Code is a string rather than a number, so any leading zeros survive. The TimeZone label
        /// travels alongside TimeZoneId and must be kept in step with it.
        /// </summary>
        [DataMember]
        [DataTableSearchable]
        public string Code { get; set; }

        /// <summary>
        /// Gets or sets the exchange
        /// </summary>
        [DataMember]
        [DataTableSearchable]
        public string Exchange { get; set; }

        /// <summary>
        /// Gets or sets the time zone Id
        /// </summary>
        [DataMember]
        public int TimeZoneId { get; set; }

        /// <summary>
        /// Gets or sets the time zone
        /// </summary>
        [DataMember]
        [DataTableSearchable]
        public string TimeZone { get; set; }
    }
}
