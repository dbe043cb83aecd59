/*
 * Holds preview settings for ProntoModule.ProntoPreviewModule: a CATI project and an expert
 * project, each stored as an id with a separately stored name.
 */
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Projects
{
    [DataContract]
    public class ProntoPreviewModule
    {
        [DataMember]
        public int CatiProjectId { get; set; }
        [DataMember]
        public int ExpertProjectId { get; set; }

        [DataMember]
        public string CatiProjectName { get; set; }
        [DataMember]
        public string ExpertProjectName { get; set; }
    }
}
