/*
 * Data contract for the outbound IVRMM module; all sixteen properties are [DataMember] values for
 * DataContractSerializer. It carries every property of the inbound module, adding the case-server,
 * case-provider, interviewer group and phone field settings.
 */
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class ProntoIvrmmOutboundModuleDTO
    {
        [DataMember]
        public string Language { get; set; }
        [DataMember]
        public int IvrmmServerNo { get; set; }
        [DataMember]
        public int QuestionnaireId { get; set; }
        [DataMember]
        public int AssociateAcdProjectId { get; set; }
        /// <summary>
        /// CaseServerId and CaseServerNo are two separate ints beside CaseServerName. Nothing here
        /// ties the three together.
        /// </summary>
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
        public int CaseProviderId { get; set; }
        [DataMember]
        public int IvrMMProviderId { get; set; }
        [DataMember]
        public string QuestionnaireName { get; set; }
        [DataMember]
        public string IvrmmServerName { get; set; }
        [DataMember]
        public string AssociateAcdProjectName { get; set; }
        [DataMember]
        public string LanguageName { get; set; }
    }
}
