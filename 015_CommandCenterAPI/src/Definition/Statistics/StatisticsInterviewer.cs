/*
 * Serializable data contract for one interviewer's dashboard row: identity, five integer time
 * totals, a login timestamp and ten free-text custom columns. Every property is a DataMember, and
 * Name is the only one marked DataTableSearchable.
 */
using System;
using System.Runtime.Serialization;
using CommandCenter.API.Attributes;

namespace CommandCenter.API.Definition.Statistics
{
    /// <summary>
    /// Basic interviewer information + stats , used for dashboard display
    /// </summary>
    [DataContract]
    public class StatisticsInterviewer
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        [DataTableSearchable]
        public string Name { get; set; }

        /// <summary>
        /// The time totals are plain ints, and nothing here states or checks their unit or range.
        /// </summary>
        [DataMember]
        public int TalkTime { get; set; }

        [DataMember]
        public int WaitingTime { get; set; }

        [DataMember]
        public int PauseTime { get; set; }

        [DataMember]
        public int ReviewTime { get; set; }

        [DataMember]
        public int ConnectionTime { get; set; }

        /// <summary>
        /// LoginDateTime is not nullable, so if it is never set it serializes as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime LoginDateTime { get; set; }

        /// <summary>
        /// Custom1 to Custom10 are untyped strings that this class neither labels nor interprets.
        /// </summary>
        [DataMember]
        public string Custom1 { get; set; }

        [DataMember]
        public string Custom2 { get; set; }

        [DataMember]
        public string Custom3 { get; set; }

        [DataMember]
        public string Custom4 { get; set; }

        [DataMember]
        public string Custom5 { get; set; }

        [DataMember]
        public string Custom6 { get; set; }

        [DataMember]
        public string Custom7 { get; set; }

        [DataMember]
        public string Custom8 { get; set; }

        [DataMember]
        public string Custom9 { get; set; }

        [DataMember]
        public string Custom10 { get; set; }
    }
}
