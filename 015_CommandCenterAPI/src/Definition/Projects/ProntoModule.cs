/*
 * Describes one Pronto project: common settings such as name, status, type, priority, limits and
 * phone template, plus one property per submodule. Each property is a DataMember, and submodules
 * left unset stay null. Module.GetSampleGroup picks among them by which one is non-null, so
 * setting more than one changes which InterviewerGroup it reports. LineGroups is declared
 * alongside but is not a DataContract, so it is serialized through its public properties.
 */
using CommandCenter.API.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Projects
{
    [DataContract]
    public class ProntoModule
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
        public IEnumerable<LineGroups> LineGroup { get; set; }

        [DataMember]
        public IEnumerable<uint> ProjectsToMonitor { get; set; }

        [DataMember]
        public int Priority { get; set; }

        [DataMember]
        public int ProntoNo { get; set; }

        [DataMember]
        public string ProntoName { get; set; }

        [DataMember]
        public string OriginatingPhoneNumber { get; set; }
        [DataMember]
        public int MaxAgents { get; set; }
        [DataMember]
        public int MaxLines { get; set; }
        [DataMember]
        public int PhoneTemplateId { get; set; }
        [DataMember]
        public string PhoneTemplate { get; set; }

        [DataMember]
        public IEnumerable<int> UsersOrGroups { get; set; }

        #region submodules       
        /// <summary>
        /// Each submodule is null unless it is set or present in the serialized data;
        /// Module.GetSampleGroup reads six of them in a fixed order.
        /// </summary>
        [DataMember]
        public ProntoAcdModule ProntoAcdModule { get; set; }

        [DataMember]
        public ProntoHybridModule ProntoHybridModule { get; set; }

        [DataMember]
        public ProntoIvrModule ProntoIvrModule { get; set; }
        [DataMember]
        public ProntoIvrmmInboudModule ProntoIvrmmInboudModule { get; set; }
        [DataMember]
        public ProntoIvrmmOutboundModule ProntoIvrmmOutboundModule { get; set; }

        [DataMember]
        public ProntoListCleaningModule ProntoListCleaningModule { get; set; }

        [DataMember]
        public ProntoNonPredictiveModule ProntoNonPredictiveModule { get; set; }

        [DataMember]
        public ProntoPredictiveModule ProntoPredictiveModule { get; set; }

        [DataMember]
        public ProntoPreviewModule ProntoPreviewModule { get; set; }

        [DataMember]
        public ProntoManualModule ProntoManualModule { get; set; }

        [DataMember]
        public ProntoBlendModule ProntoBlendModule { get; set; }

        [DataMember]
        public ProntoExpertModule ProntoExpertModule { get; set; }

        [DataMember]
        public ProntoMonitoringModule ProntoMonitoringModule { get; set; }
        [DataMember]
        public ProntoRemoteAgentModule ProntoRemoteAgentModule { get; set; }


        #endregion
    }
    public class LineGroups
    {
        /// <summary>
        /// Format string with two placeholders: string.Format(LineGroupKey, "Pronto", 2) gives
        /// "ProntoLineGroup[2]".
        /// </summary>
        public const string LineGroupKey = "{0}LineGroup[{1}]";

        public string GroupName { get; set; }
        public bool Advanced { get; set; }
        public bool AutoDial { get; set; }
        public bool Inbound { get; set; }
        public bool PreviewCall { get; set; }
        public bool Outbound { get; set; }
        public int Index { get; set; }
        /// <summary>
        /// Values follow declaration order, Autodial 0 through Outbound 4, so reordering the
        /// members changes any number stored or sent for them. The booleans above list the same
        /// five kinds in a different order.
        /// </summary>
        public enum LineType
        {
            Autodial,
            Advanced,
            PreviewCall,
            Inbound,
            Outbound
        }
    }
}
