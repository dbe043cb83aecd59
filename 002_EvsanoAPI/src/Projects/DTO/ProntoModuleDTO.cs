/*
 * Data contracts describing a module and its type-specific settings. ProntoModuleDTO holds the
 * fields common to every module, such as id, name, status, type, line groups and priority, plus
 * one reference property per module kind (ACD, hybrid, IVR, list cleaning, predictive and others);
 * none is initialised here, so each stays null unless a caller fills it. LineGroupDTO describes
 * one named line group by independent capability flags and an index, and IvrScriptDTO pairs a DNIS
 * with a script name and line limit.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class ProntoModuleDTO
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

        /// <summary>
        /// LineGroup and ProjectsToMonitor are not created in this class and stay null until
        /// assigned; ProjectsToMonitor holds bare project ids.
        /// </summary>
        [DataMember]
        public IEnumerable<LineGroupDTO> LineGroup { get; set; }

        [DataMember]
        public IEnumerable<int> ProjectsToMonitor { get; set; }

        [DataMember]
        public int Priority { get; set; }

        #region Module (Attempt)

        /// <summary>
        /// Nullable, so a module may carry no number at all.
        /// </summary>
        [DataMember]
        public int? ProntoNo { get; set; }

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

        /// <summary>
        /// Holds bare ids; nothing in the type tells whether a given id refers to a user or a
        /// group.
        /// </summary>
        [DataMember]
        public IEnumerable<int> UsersOrGroups { get; set; }

        #endregion

        #region ACD

        [DataMember]
        public ProntoAcdModuleDTO ProntoAcdModule { get; set; }

        #endregion

        #region Hybrid

        [DataMember]
        public ProntoHybridModuleDTO ProntoHybridModule { get; set; }

        #endregion

        #region IVR

        [DataMember]
        public ProntoIvrModuleDTO ProntoIvrModule { get; set; }

        [DataMember]
        public ProntoIvrmmInboudModuleDTO ProntoIvrmmInboudModule { get; set; }

        [DataMember]
        public ProntoIvrmmOutboundModuleDTO ProntoIvrmmOutboundModule { get; set; }

        #endregion

        #region List Cleaning

        [DataMember]
        public ProntoListCleaningModuleDTO ProntoListCleaningModule { get; set; }

        #endregion

        #region NonPredictive

        [DataMember]
        public ProntoNonPredictiveModuleDTO ProntoNonPredictiveModule { get; set; }

        #endregion

        #region Predictive

        [DataMember]
        public ProntoPredictiveModuleDTO ProntoPredictiveModule { get; set; }

        #endregion

        #region Preview

        [DataMember]
        public ProntoPreviewModuleDTO ProntoPreviewModule { get; set; }

        #endregion

        #region Manual

        [DataMember]
        public ProntoManualModuleDTO ProntoManualModule { get; set; }

        #endregion

        #region Blend

        [DataMember]
        public ProntoBlendModuleDTO ProntoBlendModule { get; set; }

        #endregion

        #region Monitoring

        [DataMember]
        public ProntoMonitoringModuleDTO ProntoMonitoringModule { get; set; }

        #endregion

        #region RemoteAgent

        [DataMember]
        public ProntoRemoteAgentModuleDTO ProntoRemoteAgentModule { get; set; }

        #endregion

    }

    /// <summary>
    /// Not marked as a data contract, unlike its neighbours. Each capability is a separate bool, so
    /// one group can be flagged for several line types at once; the nested LineType enum names the
    /// same five kinds, but no member here stores one.
    /// </summary>
    public class LineGroupDTO
    {
        /// <summary>
        /// Format string with two placeholders, a prefix and an index: string.Format(LineGroupKey,
        /// "Out", 2) gives "OutLineGroup[2]".
        /// </summary>
        public const string LineGroupKey = "{0}LineGroup[{1}]";

        public enum LineType
        {
            Autodial,
            Advanced,
            PreviewCall,
            Inbound,
            Outbound
        }

        public string GroupName { get; set; }

        public bool Advanced { get; set; }

        public bool AutoDial { get; set; }

        public bool Inbound { get; set; }

        public bool PreviewCall { get; set; }

        public bool Outbound { get; set; }

        public int Index { get; set; }
    }

    [DataContract]
    public class ProntoAcdModuleDTO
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

        /// <summary>
        /// Not created here, so Variables is null unless assigned.
        /// </summary>
        [DataMember]
        public List<string> Variables { get; set; }

        [DataMember]
        public string DefaultMusicFile { get; set; }

        [DataMember]
        public string OnHoldSoundFileFormat { get; set; }
    }

    [DataContract]
    public class ProntoHybridModuleDTO
    {
        /// <summary>
        /// The hybrid settings keep a case server number and a separate case server id, plus its
        /// name.
        /// </summary>
        [DataMember]
        public int CaseServerNo { get; set; }

        [DataMember]
        public string CaseServerName { get; set; }

        [DataMember]
        public int CaseServerId { get; set; }

        [DataMember]
        public int InterviewerGroup { get; set; }

        [DataMember]
        public string PhoneFieldName { get; set; }
    }

    /// <summary>
    /// Plain class without data contract attributes; MaxLines is an int with no limit checked here.
    /// </summary>
    public class IvrScriptDTO
    {
        public string Dnis { get; set; }
        public string ScriptName { get; set; }

        public int MaxLines { get; set; }
    }
}
