/*
 * Holds inbound Ivrmm settings for ProntoModule.ProntoIvrmmInboudModule. Server, questionnaire,
 * ACD project and language each come as an id or number plus a display name. This class keeps no
 * link between them, so a changed id leaves its name as it was.
 */
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Projects
{
    [DataContract]
    public class ProntoIvrmmInboudModule
    {
        [DataMember]
        public string Language {  get; set; }
        [DataMember]        
        public int IvrmmServerNo { get; set; }
        [DataMember]
        public int AssociateAcdProjectId {  get; set; }
        [DataMember]
        public int QuestionnaireId { get; set; }
        [DataMember]
        public int InterviewerProjectId { get; set; }
        [DataMember]
        public int IvrMMProviderId {  get; set; }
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
