/*
 * One agent assignment row, made of the association id, the workflow, the agent, and the CATI and
 * Pronto modules, each given as an int id plus a display name. Only the four name strings carry
 * DataTableSearchable. The ids, the login time and the activity status do not.
 */
using System;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.AgentAssignments
{
    [DataContract]
    public class AgentAssignment
    {
        [DataMember]
        public int AgentAssignmentAssociationId { get; set; }
        [DataMember]
        public int WorkflowId { get; set; }
        [DataMember]
        [Attributes.DataTableSearchable]
        public string WorkflowName { get; set; }
        [DataMember]
        public int AgentId { get; set; }
        [DataMember]
        [Attributes.DataTableSearchable]
        public string AgentName { get; set; }
        [DataMember]
        public int CATIModuleId { get; set; }
        [DataMember]
        [Attributes.DataTableSearchable]
        public string CATIModuleName { get; set; }
        [DataMember]
        public int ProntoModuleId { get; set; }
        [DataMember]
        [Attributes.DataTableSearchable]
        public string ProntoModuleName { get; set; }
        /// <summary>
        /// This is the only nullable member, so a missing login time stays null instead of
        /// defaulting to DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? AgentLoginDateTime { get; set; }
        [DataMember]
        public int AgentActivityStatus { get; set; }
    }
}
