/*
 * Holds hybrid settings for ProntoModule.ProntoHybridModule; Module.GetSampleGroup checks this
 * submodule first and, when it is present, returns its InterviewerGroup.
 */
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Projects
{
    [DataContract]
    public class ProntoHybridModule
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
