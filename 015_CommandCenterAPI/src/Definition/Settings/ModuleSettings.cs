/*
 * Serializable settings for the different modules. ModuleSettings holds the idle timeout and
 * connection limit shared by CATISettings and CAWISettings, which add their own members and nested
 * objects such as MonitoringGoals, BrowserSettings and CookiesSettings. CAPISettings,
 * ProntoSettings and ManualSettings stand alone and do not inherit those two fields. A
 * ModuleSettings-typed value that holds a derived instance can only be deserialized by
 * DataContractSerializer when the derived type is known to it.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using CommandCenter.API.Enums;

namespace CommandCenter.API.Definition.Settings
{
    [DataContract]
    public class ModuleSettings
    {
        /// <summary>
        /// IdleTimeout is in minutes while CATISettings.CallDelay is in seconds, so convert before
        /// comparing them.
        /// </summary>
        [DataMember]
        [Description("Idle timeout (In minutes)")]
        public int IdleTimeout { get; set; }
        [DataMember]
        [Description("Simultaneous connections")]
        public int SimultaneousConnections { get; set; }
    }

    [DataContract]
    public class CATISettings : ModuleSettings
    {
        /// <summary>
        /// CallDelay is a long, unlike the int fields of the base class.
        /// </summary>
        [DataMember]
        [Description("Call delay (In seconds)")]
        public long CallDelay { get; set; }
        [DataMember]
        [Description("Monitoring Goals")]
        public MonitoringGoals MonitoringGoals { get; set; }
    }

    /// <summary>
    /// MonitoringGoals mixes targets, such as InterviewsToMonitor and MaxInterviewsPerDay, with the
    /// running counts CompletedToDate and CompletedToday in the same contract.
    /// </summary>
    [DataContract]
    public class MonitoringGoals
    {
        [DataMember, Description("")]
        public int InterviewsToMonitor { get; set; }
        [DataMember, Description("")]
        public MonitoringType MonitoringType { get; set; }
        [DataMember, Description("")]
        public int QuestionsToCompleteInterview { get; set; }
        [DataMember, Description("")]
        public int MinSessionDuration { get; set; }
        [DataMember, Description("")]
        public int MaxInterviewsPerDay { get; set; }
        /// <summary>
        /// QuestionsThatCount is an array and is null unless set or received.
        /// </summary>
        [DataMember, Description("")]
        public string[] QuestionsThatCount { get; set; }
        [DataMember, Description("")]
        public int CompletedToDate { get; set; }
        [DataMember, Description("")]
        public int CompletedToday { get; set; }
    }

    [DataContract]
    public class CAPISettings
    {
        /// <summary>
        /// Neither this array nor the appointment sequence has a default, so both are null unless
        /// set or received.
        /// </summary>
        [DataMember]
        [Description("Messaging Contacts Ids")]
        public int[] MessagingContactsIds { get; set; }
        [DataMember]
        [Description("Messaging Contacts Ids")]
        public global::System.Collections.Generic.IEnumerable<InterviewerAppointment> InterviewerAppointmentColumns { get; set; }
        [DataMember]
        public QuotaEnforcementRuleType QuotasEnforcementRule { get; set; }
    }

    /// <summary>
    /// InterviewerAppointment describes one entry of CAPISettings.InterviewerAppointmentColumns: a
    /// Column, a Variable and its VariableName, plus ReadOnly, Visible and Custom flags.
    /// </summary>
    [DataContract]
    public class InterviewerAppointment
    {
        [DataMember, Description("")]
        public int Id { get; set; }
        [DataMember, Description("")]
        public string Column { get; set; }
        [DataMember, Description("")]
        public string Variable { get; set; }
        [DataMember, Description("")]
        public string VariableName { get; set; }
        [DataMember, Description("")]
        public bool ReadOnly { get; set; }
        [DataMember, Description("")]
        public bool Visible { get; set; }
        [DataMember, Description("")]
        public bool Custom { get; set; }
    }


    [DataContract]
    public class CAWISettings : ModuleSettings
    {
        [DataMember]
        [Description("Open project in another window")]
        public bool LaunchInAnotherWindow { get; set; }
        [DataMember]
        [Description("")]
        public BrowserSettings Browser { get; set; }
        [DataMember]
        [Description("")]
        public CookiesSettings Cookies { get; set; }
    }

    [DataContract]
    public class BrowserSettings
    {
        [DataMember]
        [Description("")]
        public bool ShowToolBar { get; set; }
        [DataMember]
        [Description("")]
        public bool ShowDirectoryBar { get; set; }
        [DataMember]
        [Description("")]
        public bool ShowMenuBar { get; set; }
        [DataMember]
        [Description("")]
        public bool ShowStatusBar { get; set; }
        [DataMember]
        [Description("")]
        public bool Resizeable { get; set; }
        [DataMember]
        [Description("")]
        public bool FullScreen { get; set; }
        /// <summary>
        /// The four window measures are nullable so each can be left unset, while the bool flags
        /// always hold a value, false by default.
        /// </summary>
        [DataMember]
        [Description("")]
        public int? Width { get; set; }
        [DataMember]
        [Description("")]
        public int? Height { get; set; }
        [DataMember]
        [Description("")]
        public int? Left { get; set; }
        [DataMember]
        [Description("")]
        public int? Top { get; set; }
    }

    [DataContract]
    public class CookiesSettings
    {
        [DataMember]
        [Description("")]
        public AllowSaveNContinueOptions AllowSaveAndContinue { get; set; }
        [DataMember]
        [Description("")]
        public bool ImportationEnabled { get; set; }
        [DataMember]
        [Description("")]
        public bool CheckupEnabled { get; set; }
        /// <summary>
        /// Expiration is a nullable long with no unit given in the code; null leaves it unset.
        /// </summary>
        [DataMember]
        [Description("")]
        public long? Expiration { get; set; }
        [DataMember]
        [Description("")]
        public string CheckupName { get; set; }
        [DataMember]
        [Description("")]
        public string ImportationName { get; set; }
        [DataMember]
        [Description("")]
        public string ImportationDomain { get; set; }
    }

    /// <summary>
    /// ProntoSettings and ManualSettings both carry OriginatingCallerIdAlias; ProntoSettings adds
    /// NoDropOnPriority9, ReadAhead and Threshold.
    /// </summary>
    [DataContract]
    public class ProntoSettings
    {
        [DataMember]
        [Description("")]
        public string OriginatingCallerIdAlias { get; set; }
        [DataMember]
        [Description("")]
        public bool NoDropOnPriority9 { get; set; }
        [DataMember]
        [Description("")]
        public int ReadAhead { get; set; }
        [DataMember]
        [Description("")]
        public int Threshold { get; set; }
    }

    [DataContract]
    public class ManualSettings
    {
        [DataMember]
        [Description("")]
        public string OriginatingCallerIdAlias { get; set; }
    }
}
