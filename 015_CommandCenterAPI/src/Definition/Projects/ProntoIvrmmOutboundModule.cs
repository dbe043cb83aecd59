/*
 * Holds outbound Ivrmm settings for ProntoModule.ProntoIvrmmOutboundModule, adding case server and
 * interviewer fields to the inbound set. Ids, numbers and display names sit side by side with no
 * link kept between them, so changing one leaves its partner unchanged.
 */
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Projects
{
    [DataContract]
    public class ProntoIvrmmOutboundModule
    {
        [DataMember]
        public string Language { get; set; }
        [DataMember]
        public int IvrmmServerNo { get; set; }
        [DataMember]
        public int QuestionnaireId { get; set; }
        [DataMember]
        public int AssociateAcdProjectId { get; set; }
        [DataMember]
        public int CaseServerId { get; set; }
        [DataMember]
        public int CaseServerNo { get; set; }
        [DataMember]
        public string CaseServerName { get; set; }
        /// <summary>
        /// Module.GetSampleGroup reads this third, after the hybrid and list cleaning submodules; a
        /// value of 0 here yields an empty string.
        /// </summary>
        [DataMember]
        public int InterviewerGroup { get; set; }
        [DataMember]
        public string PhoneFieldName { get; set; }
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
