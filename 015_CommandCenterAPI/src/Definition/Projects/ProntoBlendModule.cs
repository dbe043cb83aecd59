/*
 * Holds blend settings of a Pronto project for ProntoModule.ProntoBlendModule; each property is a
 * DataMember, and each project id travels beside a name that this class does not keep in step.
 */
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Projects
{
    [DataContract]
    public class ProntoBlendModule
    {
        [DataMember]
        public bool AutomaticCallBlending { get; set; }

        [DataMember]
        public string AssociatedProjectName { get; set; }

        [DataMember]
        public int AssociatedProjectId { get; set; }

        [DataMember]
        public bool UseGlobalDoNotCallList { get; set; }
        [DataMember]
        public int ExpertProjectId { get; set; }

        [DataMember]
        public string ExpertProjectName { get; set; }
    }
}
