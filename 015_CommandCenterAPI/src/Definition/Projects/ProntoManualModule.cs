/*
 * Holds manual settings for ProntoModule.ProntoManualModule; Module.GetSampleGroup reads its
 * InterviewerGroup last, only when every other submodule it checks is null.
 */
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Projects
{
    [DataContract]
    public class ProntoManualModule

    {
        [DataMember]
        public int CaseServerNo { get; set; }
        [DataMember]
        public string CaseServerName { get; set; }
        [DataMember]
        public int CaseServerId { get; set; }
        [DataMember]
        public int InterviewerGroup { get; set; }
        [DataMember]
        public string PhoneFieldName { get; set; }

    }
}
