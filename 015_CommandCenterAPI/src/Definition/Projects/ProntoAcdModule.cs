/*
 * Holds the ACD settings of a Pronto project as a data contract, reached through
 * ProntoModule.ProntoAcdModule. Each property is a DataMember, so DataContractSerializer writes
 * it. The ints carry no range checks, and Variables has no initializer, so it stays null unless
 * set or deserialized.
 */
using CommandCenter.API.Enums;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Projects
{
    [DataContract]

    public class ProntoAcdModule 
    {
        [DataMember]
        public int TargetServiceLevel { get; set; }

        [DataMember]
        public int MinNbAgentToTakeNewCall { get; set; }

        [DataMember]
        public int MaxNbAgentToTakeNewCall { get; set; }

        [DataMember]
        public int AgentReasignementDelay { get; set; }

        [DataMember]
        public int ServiceLevelAgreement { get; set; }

        [DataMember]
        public int CatiProjectId { get; set; }
        [DataMember]
        public string CatiProjectName { get; set; }

        [DataMember]
        public bool AllowSearchOnInbound { get; set; }

        [DataMember]
        public IEnumerable<string> Variables { get; set; }

        [DataMember]
        public string DefaultMusicFile { get; set; }

        [DataMember]
        public string OnHoldSoundFileFormat { get; set; }
    }
}
