/*
 * Links an agent to a project module as one serializable row; all five members carry
 * DataTableSearchable, including the two integer ids.
 */
using System.Runtime.Serialization;
using CommandCenter.API.Attributes;

namespace CommandCenter.API.Definition.Projects
{
    [DataContract]
    public class ProjectAssignedAgents
    {
        /// <summary>
        /// AgentId and ModuleId are plain ints, so an id that is never set stays at zero rather
        /// than null.
        /// </summary>
        [DataMember, DataTableSearchable]
        public int AgentId { get; set; }

        [DataMember, DataTableSearchable]
        public string AgentName { get; set; }

        [DataMember, DataTableSearchable]
        public string ProjectName { get; set; }

        [DataMember, DataTableSearchable]
        public int ModuleId { get; set; }

        [DataMember, DataTableSearchable]
        public string ModuleName { get; set; }
    }
}
