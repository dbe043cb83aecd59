/*
 * Holds expert settings for ProntoModule.ProntoExpertModule, the same three members that
 * ProntoBlendModule also carries.
 */
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Projects
{
    [DataContract]
    public class ProntoExpertModule

    {
        [DataMember]
        public bool UseGlobalDoNotCallList { get; set; }
        [DataMember]
        public int ExpertProjectId { get; set; }

        [DataMember]
        public string ExpertProjectName { get; set; }
    }
}
