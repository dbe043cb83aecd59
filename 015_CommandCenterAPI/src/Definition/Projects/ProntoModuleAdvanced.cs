/*
 * Holds the advanced dialing settings of one module as a data contract: its identity and type, the
 * linked project, call disposition and progress analysis flags, IVR script names for the answered,
 * answering machine and drop cases, pacing values, and ring and drop limits.
 */
using CommandCenter.API.Enums;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Projects
{
    [DataContract]
    public class ProntoModuleAdvanced
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public int Status { get; set; }

        [DataMember]
        public ModuleType Type { get; set; }

        [DataMember]
        public ProntoModuleType ProntoModuleType { get; set; }

        [DataMember]
        public int ExpertProjectId { get; set; }

        [DataMember]
        public string ExpertProjectName { get; set; }

        [DataMember]
        public bool UseAutomaticCallDisposition { get; set; }

        [DataMember]
        public bool CallProgressAnalysis { get; set; }
        [DataMember]
        public string TransferOnAnsIVRScriptName { get; set; }

        [DataMember]
        public string TransferOnAnsMachineIVRScriptName { get; set; }

        /// <summary>
        /// Cadence and DesiredDropRate are doubles with no range enforced here, so any bounds must
        /// be checked by the code that uses them.
        /// </summary>
        [DataMember]
        public double Cadence { get; set; }

        [DataMember]
        public double DesiredDropRate { get; set; }

        [DataMember]
        public int NbRingBeforeNoAnswer { get; set; }

        [DataMember]
        public bool TalkToAnsweringMachine { get; set; }

        [DataMember]
        public int MaxTimeBeforeDrop { get; set; }

        [DataMember]
        public string TransferOnDropIVRScriptName { get; set; }

        [DataMember]
        public int CaseProviderId { get; set; }

        /// <summary>
        /// ProntoModuleInterviewers also has this member, along with Id, Name, Status and the two
        /// type fields.
        /// </summary>
        [DataMember]
        public int ProntoNo { get; set; }
    }
}
