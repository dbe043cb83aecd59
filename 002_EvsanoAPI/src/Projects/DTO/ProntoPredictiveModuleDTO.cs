/*
 * Data contract for the predictive module, with the same six properties as
 * ProntoNonPredictiveModuleDTO. The two are separate types, so a change to one does not carry over
 * to the other.
 */
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class ProntoPredictiveModuleDTO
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
