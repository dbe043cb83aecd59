/*
 * Carries per-module statistics for a project as a data contract. These are case, completion and
 * interviewer counts, an optional objective and dispatch count, and the last sync time.
 */
using CommandCenter.API.Attributes;

using System;
using System.Runtime.Serialization;
using System.Web;

namespace CommandCenter.API.Definition.Statistics
{
    [DataContract]
    public class StatisticsCAPIModule
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        [DataTableSearchable]
        public string Name { get; set; }
        [DataMember]
        [DataTableSearchable]
        public string ProjectName { get; set; }
        [DataMember]
        public int ProjectId { get; set; }
        [DataMember]
        public int Cases { get; set; }
        /// <summary>
        /// Objective and Dispatched are nullable, so null can be told apart from zero. Cases,
        /// Completed and Interviewers are plain ints that read zero when never set.
        /// </summary>
        [DataMember]
        public int? Objective { get; set; }
        [DataMember]
        public int Completed { get; set; }
        [DataMember]
        public int? Dispatched { get; set; }
        [DataMember]
        public int Interviewers { get; set; }
        [DataMember]
        public DateTime? LastSyncDate { get; set; }
    }
}
