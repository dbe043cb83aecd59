using System;
using System.Runtime.Serialization;
using CommandCenter.API.Attributes;

namespace CommandCenter.API.Definition.Statistics
{
    /// <summary>
    /// Information about a CAPI interviewer
    /// </summary>
    [DataContract]
    public class StatisticsCAPIInterviewer
    {
        /// <summary>
        /// Gets or sets the interviewer Id
        /// </summary>
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the name
        /// </summary>
        [DataMember]
        [DataTableSearchable]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the number of modules
        /// </summary>
        [DataMember]
        public int Modules { get; set; }

        /// <summary>
        /// Gets or sets the number of quotas
        /// </summary>
        [DataMember]
        public int Quotas { get; set; }

        /// <summary>
        /// Gets or sets the total numbre of cases
        /// </summary>
        [DataMember]
        public int Cases { get; set; }

        /// <summary>
        /// Gets or sets the number of completed cases
        /// </summary>
        [DataMember]
        public int Completed { get; set; }

        /// <summary>
        /// Gets or sets the last synch date
        /// </summary>
        [DataMember]
        public DateTime? LastSyncDate { get; set; }

        /// <summary>
        /// Gets or sets the Custom1
        /// </summary>
        [DataMember]
        public string Custom1 { get; set; }

        /// <summary>
        /// Gets or sets the Custom2
        /// </summary>
        [DataMember]
        public string Custom2 { get; set; }

        /// <summary>
        /// Gets or sets the Custom3
        /// </summary>
        [DataMember]
        public string Custom3 { get; set; }

        /// <summary>
        /// Gets or sets the Custom4
        /// </summary>
        [DataMember]
        public string Custom4 { get; set; }

        /// <summary>
        /// Gets or sets the Custom5
        /// </summary>
        [DataMember]
        public string Custom5 { get; set; }
    }
}
