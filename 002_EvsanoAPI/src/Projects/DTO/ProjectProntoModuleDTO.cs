/*
 * Data contract pairing a module's id and name with a project's id and name, so one row lists
 * both.
 */
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class ProjectProntoModuleDTO
    {
        [DataMember]
        public int ModuleId { get; set; }

        [DataMember]
        public string ModuleName { get; set; }

        [DataMember]
        public int ProjectId { get; set; }

        [DataMember]
        public string ProjectName { get; set; }
    }
}
