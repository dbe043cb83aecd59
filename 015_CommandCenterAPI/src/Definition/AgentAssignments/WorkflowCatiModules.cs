/*
 * An id and name pair in which only Name is marked DataTableSearchable.
 */
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.AgentAssignments
{
    [DataContract]
    public class WorkflowCatiModules
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        [Attributes.DataTableSearchable]
        public string Name { get; set; }
    }
}
