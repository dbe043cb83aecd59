/*
 * Serializable data contract for one module's dashboard row: identity, owning project, case and
 * interviewer counts, last update and status. Name and ProjectName are the searchable fields.
 */
using System.Runtime.Serialization;
using CommandCenter.API.Attributes;
using System;

namespace CommandCenter.API.Definition.Statistics
{
    /// <summary>
    /// Basic module information along with stats , used for dashboard display
    /// </summary>
    [DataContract]
    public class StatisticsModule
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        [DataTableSearchable]
        public string Name { get; set; }

        [DataMember]
        public int ProjectId { get; set; }

        [DataMember]
        [DataTableSearchable]
        public string ProjectName { get; set; }

        [DataMember]
        public int Cases { get; set; }

        /// <summary>
        /// Objective is nullable, so a module without a target sends null rather than zero, unlike
        /// Completed.
        /// </summary>
        [DataMember]
        public int? Objective { get; set; }

        [DataMember]
        public int Completed { get; set; }

        [DataMember]
        public int Interviewers { get; set; }

        [DataMember]
        public int OnlineInterviewers { get; set; }

        /// <summary>
        /// LastUpdate may be null when no update time is known.
        /// </summary>
        [DataMember]
        public DateTime? LastUpdate { get; set; }

        [DataMember]
        public int Status { get; set; }
    }
}
