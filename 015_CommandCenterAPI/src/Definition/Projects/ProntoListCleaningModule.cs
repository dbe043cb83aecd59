/*
 * Holds list cleaning settings for ProntoModule.ProntoListCleaningModule, mixing Ivrmm server,
 * case server and interviewer fields with the NisFilter message and ring time.
 */
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Projects
{
    [DataContract]
    public class ProntoListCleaningModule
    {
        [DataMember]
        public int IvrmmServerNo { get; set; }
        [DataMember]
        public int CaseServerId { get; set; }
        [DataMember]
        public int CaseServerNo { get; set; }

        [DataMember]
        public string CaseServerName { get; set; }

        /// <summary>
        /// Module.GetSampleGroup reads this second, only when no hybrid submodule is set; a value
        /// of 0 gives an empty string.
        /// </summary>
        [DataMember]
        public int InterviewerGroup { get; set; }


        [DataMember]
        public string PhoneFieldName { get; set; }

        [DataMember]
        public int InterviewerProjectId { get; set; }

        [DataMember]
        public int IvrMMProviderId {  get; set; }

        [DataMember]
        public string IvrmmServerName {  get; set; }

        [DataMember]
        public string NisFilterConnectMsg { get; set; }

        [DataMember]
        public int NisFilterRingTime { get; set; }
    }
}
