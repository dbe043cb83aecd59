/*
 * Data contract for the list cleaning module, serialized through its [DataMember] properties. It
 * shares the IVRMM server and case-server fields of the outbound module but has no questionnaire
 * or language fields. It adds two NIS filter values.
 */
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class ProntoListCleaningModuleDTO
    {
        [DataMember]
        public int IvrmmServerNo { get; set; }
        [DataMember]
        public int CaseServerId { get; set; }
        [DataMember]
        public int CaseServerNo { get; set; }
        [DataMember]
        public string CaseServerName { get; set; }
        [DataMember]
        public int InterviewerGroup { get; set; }
        [DataMember]
        public string PhoneFieldName { get; set; }
        [DataMember]
        public int InterviewerProjectId { get; set; }
        [DataMember]
        public int IvrMMProviderId { get; set; }
        [DataMember]
        public string IvrmmServerName { get; set; }
        [DataMember]
        public string NisFilterConnectMsg { get; set; }
        /// <summary>
        /// An int whose unit this class does not fix.
        /// </summary>
        [DataMember]
        public int NisFilterRingTime { get; set; }
    }
}
