/*
 * Data contract for the non-predictive module. It has the same six [DataMember] properties as
 * ProntoPredictiveModuleDTO: a case server, its provider, an interviewer group and the phone
 * field.
 */
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class ProntoNonPredictiveModuleDTO
    {
        [DataMember]
        public int CaseServerNo { get; set; }
        [DataMember]
        public string CaseServerName { get; set; }
        [DataMember]
        public int CaseProviderId { get; set; }
        [DataMember]
        public int CaseServerId { get; set; }
        [DataMember]
        public int InterviewerGroup { get; set; }
        [DataMember]
        public string PhoneFieldName { get; set; }
    }
}
