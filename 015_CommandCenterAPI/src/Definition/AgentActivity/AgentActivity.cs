/*
 * Serializable record of one agent activity: its kind, the user, project and respondent it
 * concerns, a timestamp and a duration. Every property is a DataMember, so all of them are
 * serialized.
 */
using CommandCenter.API.Enums;
using System;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.AgentActivity
{
    [DataContract]
    public class AgentActivity
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public AgentActivityTypes Type { get; set; }

        [DataMember]
        public int UserId { get; set; }

        [DataMember]
        public int ProjectId { get; set; }

        [DataMember]
        public string RespondentId { get; set; }

        [DataMember]
        public DateTime DateTime { get; set; }

        [DataMember]
        public long Duration { get; set; }
    }
}
