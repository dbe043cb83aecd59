/*
 * Data contract for the blend module. All four properties are [DataMember], so
 * DataContractSerializer reads and writes each of them.
 */
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class ProntoBlendModuleDTO
    {
        [DataMember]
        public bool AutomaticCallBlending { get; set; }
        [DataMember]
        public string AssociatedProjectName { get; set; }
        [DataMember]
        public int AssociatedProjectId { get; set; }
        [DataMember]
        public bool UseGlobalDoNotCallList { get; set; }
    }
}
