/*
 * Data contract for the inbound IVRMM module, with every property marked [DataMember] for
 * DataContractSerializer. Several values come as an id or number plus a matching name, such as
 * QuestionnaireId with QuestionnaireName and Language with LanguageName. Nothing here keeps the
 * two halves in step.
 */
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class ProntoIvrmmInboudModuleDTO
    {
        [DataMember]
        public string Language { get; set; }
        [DataMember]
        public int IvrmmServerNo { get; set; }
        [DataMember]
        public int AssociateAcdProjectId { get; set; }
        [DataMember]
        public int QuestionnaireId { get; set; }
        [DataMember]
        public int InterviewerProjectId { get; set; }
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
