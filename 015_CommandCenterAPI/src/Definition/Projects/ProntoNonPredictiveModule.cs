/*
 * Holds non-predictive settings for ProntoModule.ProntoNonPredictiveModule; Module.GetSampleGroup
 * reads its InterviewerGroup fourth, after the hybrid, list cleaning and Ivrmm outbound
 * submodules.
 */
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Projects
{
    [DataContract]
    public class ProntoNonPredictiveModule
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
