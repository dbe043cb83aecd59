/*
 * Holds predictive settings for ProntoModule.ProntoPredictiveModule, with the same five fields as
 * the manual and non-predictive ones; Module.GetSampleGroup reads it fifth.
 */
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Projects
{
    [DataContract]
    public class ProntoPredictiveModule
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
