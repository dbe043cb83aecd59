/*
 * Pronto module entry with an id, a searchable name and a ProntoModuleType, plus two int links,
 * CatiModuleId and BlendProjectIdAssociated, which read 0 when never supplied.
 */
using System.Runtime.Serialization;

using CommandCenter.API.Enums;

namespace CommandCenter.API.Definition.AgentAssignments
{
    [DataContract]
    public class WorkflowProntoModules
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        [Attributes.DataTableSearchable]
        public string Name { get; set; }
        [DataMember]
        public ProntoModuleType ProntoModuleType { get; set; }
        [DataMember]
        public int CatiModuleId { get; set; }
        [DataMember]
        public int BlendProjectIdAssociated { get; set; }
    }
}
