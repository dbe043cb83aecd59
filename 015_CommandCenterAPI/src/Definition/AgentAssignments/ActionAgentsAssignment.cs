/*
 * Request that applies one PatchActions value to a set of user ids in one workflow; UserIds stays
 * null until set.
 */
using System.Runtime.Serialization;

using CommandCenter.API.Enums;

namespace CommandCenter.API.Definition.AgentAssignments
{
    [DataContract]
    public class ActionAgentsAssignment
    {
        [DataMember]
        public PatchActions Action { get; set; }
        [DataMember]
        public int WorkflowId { get; set; }
        [DataMember]
        public int[] UserIds { get; set; }
    }
}
