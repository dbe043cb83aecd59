using System;
using System.Runtime.Serialization;
using CommandCenter.API.Attributes;
using CommandCenter.API.Enums;
namespace CommandCenter.API.Definition.Respondents
{
    /// <summary>this entity is used to store respondent's profile and globals</summary>
    [DataContract]
    public class Respondent
    {
        /// <summary>
        /// Respondent's Unique Id.
        /// </summary>
        [DataTableSearchable]
        [DataMember]
        [Column(Name = "ResRespondent")]
        public string Id { get; set; }

        /// <summary>Gets or sets the language</summary>
        [DataMember]
        [Column(Name = "ResLanguage")]
        public int? Language { get; set; }

        /// <summary>
        /// TimeZone Value.
        /// </summary>
        [DataMember]
        [Column(Name = "ResTimeZone")]
        public int? TimeZone { get; set; }

        /// <summary>
        /// TimeZone Extended.
        /// </summary>
        [DataMember]
        public string TimeZoneLong { get; set; }

        /// <summary>
        /// Call Back Date.
        /// </summary>
        [DataMember]
        [Column(Name = "ResCallbackDate")]
        public DateTime? CallbackDate { get; set; }

        /// <summary>
        /// Interviewer ID.
        /// </summary>
        [DataMember]
        [Column(Name = "ResIntervCall")]
        public string IntervCall { get; set; }

        /// <summary>
        /// Agent Name.
        /// </summary>
        [DataMember]
        [Column(Name = "AgentName")]
        public string AgentName { get; set; }

        /// <summary>Gets or sets the time slot of the respondent</summary>
        [DataMember]
        [Column(Name = "ResTimeSlot")]
        public TimeSlotModeEnum TimeSlot { get; set; }

        /// <summary>
        /// Call Count.
        /// </summary>
        [DataMember]
        [Column(Name = "ResCallCount")]
        public int? CallCount { get; set; }

        /// <summary>
        /// Last Call Date.
        /// </summary>
        [DataMember]
        [Column(Name = "ResLastCallDate")]
        public DateTime? LastCallDate { get; set; }

        /// <summary>
        /// Project Version Id.
        /// </summary>
        [DataMember]
        [Column(Name = "ResVersion")]
        public string Version { get; set; }

        /// <summary>
        /// Priority (-1 Never call, 0 normal,1 manual call,2 automatic call).
        /// </summary>
        [DataMember]
        [Column(Name = "ResPriority")]
        public int? Priority { get; set; }

        /// <summary>
        /// Respondent Completed flag.
        /// </summary>
        [DataMember]
        [Column(Name = "ResCompleted")]
        public bool Completed { get; set; }

        /// <summary>
        /// Confidential Phone Number flag.
        /// </summary>
        [DataMember]
        [Column(Name = "ResConfidPhone")]
        public bool ConfidPhone { get; set; }

        /// <summary>Gets or sets the seed</summary>
        [DataMember]
        [Column(Name = "ResSeed")]
        public int? Seed { get; set; }

        [Obfuscatable]
        /// <summary>Gets or sets the phone number of the respondent</summary>
        [DataTableSearchable(IsPersonalInformation = true)]
        [DataMember]
        [Column(Name = "ResPhone")]
        public string Phone { get; set; }

        /// <summary>Gets or sets the result code</summary>
        [DataMember]
        [Column(Name = "ResCodeResult")]
        public string CodeResult { get; set; }

        /// <summary>
        /// Wave Number.
        /// </summary>
        [DataMember]
        [Column(Name = "ResWaveNo")]
        public int? WaveNo { get; set; }

        /// <summary>Gets or sets a value indicating whether this respondent is blocked</summary>
        [DataMember]
        [Column(Name = "ResBlocked")]
        public bool Blocked { get; set; }

        /// <summary>Gets or sets a value indicating whether the predictive completes are calculated</summary>
        [DataMember]
        [Column(Name = "ResCompPredictive")]
        public bool CompPredictive { get; set; }

        /// <summary>
        /// Call
        /// </summary>
        [DataMember]
        [Column(Name = "ResCall")]
        public bool Call { get; set; }

        /// <summary>
        /// Monitored.
        /// </summary>
        [DataMember]
        [Column(Name = "ResMonitored")]
        public bool Monitored { get; set; }

        /// <summary>Gets or sets the LastCompQuest property value</summary>
        [DataMember]
        [Column(Name = "ResLastCompQuest")]
        public int? LastCompQuest { get; set; }

        /// <summary>
        /// Previous call date.
        /// </summary>
        [DataMember]
        [Column(Name = "ResPreviousCallDate")]
        public DateTime? PreviousCallDate { get; set; }

        /// <summary>
        /// Wave number in respondent import file.
        /// </summary>
        [DataMember]
        [Column(Name = "ResWaveImportNo")]
        public int? WaveImportNo { get; set; }

        /// <summary>Gets the textual result code</summary>
        [DataMember]
        public string CodeVerbose { get; set; }

        /// <summary>Gets the project identifier</summary>
        [DataMember]
        [Column(Name = "ProjectId")]
        public int? ProjectId { get; set; }

        /// <summary>Gets the collect mode identifier</summary>
        [DataMember]
        [Column(Name = "CollectMode")]
        public int? CollectMode { get; set; }
        /// <summary>
        /// Modified By
        /// </summary>
        [DataMember]
        [Column(Name = "ModifiedBy")]
        public int? ModifiedBy { get; set; }
        /// <summary>
        /// Modified Time
        /// </summary>
        [DataMember]
        [Column(Name = "Modified")]
        public DateTime? Modified { get; set; }

        /// <summary>respondent's unique id on the external panel system</summary>
        [DataMember]
        [Column(Name = "PanelistId")]
        public int? PanelistId { get; set; }

        /// <summary>
        /// Location maps to a column of the same name. Renaming the property is safe for storage
        /// only while the Column name stays "Location".
        /// </summary>
        [DataMember]
        [Column(Name = "Location")]
        public string Location { get; set; }

        /// <summary>Gets or sets a value indicating whether the respondent is the ACTIVE one in the family</summary>
        [DataMember]
        [Column(Name = "ResActive")]
        public bool Active { get; set; }

        /// <summary>Gets or sets the DialingMode value</summary>
        [DataMember]
        [Column(Name = "DialingMode")]
        public DialingModeEnum DialingMode { get; set; }

        /// <summary>Gets or sets a value indicating whether the strata, quotas, have to be ignored when opening the questionnaire</summary>
        [DataMember]
        [Column(Name = "RestrictionOverride")]
        public bool RestrictionOverride { get; set; }

        /// <summary>
        /// IntLevel is a non-nullable int. A database NULL therefore cannot be represented, and an
        /// unset value serializes as 0.
        /// </summary>
        [DataMember]
        [Column(Name = "IntLevel")]
        public int IntLevel { get; set; }

        /// <summary>
        /// NextIntervCall is the interviewer ID queued for the next call. It is a string like
        /// IntervCall, and its display name is in NextInterviewerName.
        /// </summary>
        [DataMember]
        [Column(Name = "ResNextIntervCall")]
        public string NextIntervCall { get; set; }

        /// <summary>Gets or sets the value indicating the quota status of the respondent.</summary>
        [DataMember]
        [Column(Name = "StrataOpened")]
        public QuotaStatus StrataOpened { get; set; }

        /// <summary>Gets or sets a value indicating whether the Phone number is actual or with spare num</summary>
        [DataMember]
        [Column(Name = "CyclePhoneNumber")]
        public bool CyclePhoneNumber { get; set; }

        /// <summary>Gets or sets a value indicating whether there’s a callback scheduled or not</summary>
        [DataMember]
        [Column(Name = "CB")]
        public bool CallBack { get; set; }

        /// <summary>Gets or sets a value indicating whether there’s a CANTCALL scheduled or not</summary>
        [DataMember]
        [Column(Name = "DNC")]
        public bool DoNotCall { get; set; }

        /// <summary>Gets or sets a value boolean determining whether the respondent has previously taken an online survey</summary>
        [DataMember]
        [Column(Name = "IsRespondentOnline")]
        public bool Online { get; set; }

        /// <summary>Gets or sets the A4SRespondentId</summary>
        [DataMember]
        [Column(Name = "A4SRespondentId")]
        public int? A4SRespondentId { get; set; }

        /// <summary>
        /// Global Variable0.
        /// </summary>
        [DataMember]
        public string Variable0 { get; set; }

        /// <summary>
        /// Global Variable0 Name.
        /// </summary>
        [DataMember]
        public string Variable0Name { get; set; }

        /// <summary>
        /// Global Variable0 Recording File Info.
        /// </summary>
        [DataMember]
        public string Variable0RecordingFileInfo { get; set; }

        /// <summary>
        /// Global Variable1.
        /// </summary>
        [DataMember]
        public string Variable1 { get; set; }

        /// <summary>
        /// Global Variable1 Name.
        /// </summary>
        [DataMember]
        public string Variable1Name { get; set; }

        /// <summary>
        /// Global Variable1 Recording File Info.
        /// </summary>
        [DataMember]
        public string Variable1RecordingFileInfo { get; set; }

        /// <summary>
        /// Global Variable2.
        /// </summary>
        [DataMember]
        public string Variable2 { get; set; }

        /// <summary>
        /// Global Variable2 Name.
        /// </summary>
        [DataMember]
        public string Variable2Name { get; set; }

        /// <summary>
        /// Global Variable2 Recording File Info.
        /// </summary>
        [DataMember]
        public string Variable2RecordingFileInfo { get; set; }


        /// <summary>
        /// Global Variable3.
        /// </summary>
        [DataMember]
        public string Variable3 { get; set; }

        /// <summary>
        /// Global Variable3 Name.
        /// </summary>
        [DataMember]
        public string Variable3Name { get; set; }

        /// <summary>
        /// Global Variable3 Recording File Info.
        /// </summary>
        [DataMember]
        public string Variable3RecordingFileInfo { get; set; }

        /// <summary>
        /// Global Variable4.
        /// </summary>
        [DataMember]
        public string Variable4 { get; set; }

        /// <summary>
        /// Global Variable4 Name.
        /// </summary>
        [DataMember]
        public string Variable4Name { get; set; }

        /// <summary>
        /// Global Variable4 Recording File Info.
        /// </summary>
        [DataMember]
        public string Variable4RecordingFileInfo { get; set; }

        /// <summary>
        /// Global Variable5.
        /// </summary>
        [DataMember]
        public string Variable5 { get; set; }

        /// <summary>
        /// Global Variable5 Name.
        /// </summary>
        [DataMember]
        public string Variable5Name { get; set; }

        /// <summary>
        /// Global Variable5 Recording File Info.
        /// </summary>
        [DataMember]
        public string Variable5RecordingFileInfo { get; set; }

        /// <summary>
        /// Global Variable6.
        /// </summary>
        [DataMember]
        public string Variable6 { get; set; }

        /// <summary>
        /// Global Variable6 Name.
        /// </summary>
        [DataMember]
        public string Variable6Name { get; set; }

        /// <summary>
        /// Global Variable6 Recording File Info.
        /// </summary>
        [DataMember]
        public string Variable6RecordingFileInfo { get; set; }

        /// <summary>
        /// Global Variable7.
        /// </summary>
        [DataMember]
        public string Variable7 { get; set; }

        /// <summary>
        /// Global Variable7 Name.
        /// </summary>
        [DataMember]
        public string Variable7Name { get; set; }

        /// <summary>
        /// Global Variable7 Recording File Info.
        /// </summary>
        [DataMember]
        public string Variable7RecordingFileInfo { get; set; }

        /// <summary>
        /// Global Variable8.
        /// </summary>
        [DataMember]
        public string Variable8 { get; set; }

        /// <summary>
        /// Global Variable8 Name.
        /// </summary>
        [DataMember]
        public string Variable8Name { get; set; }

        /// <summary>
        /// Global Variable8 Recording File Info.
        /// </summary>
        [DataMember]
        public string Variable8RecordingFileInfo { get; set; }

        /// <summary>
        /// Global Variable9.
        /// </summary>
        [DataMember]
        public string Variable9 { get; set; }

        /// <summary>
        /// Global Variable9 Name.
        /// </summary>
        [DataMember]
        public string Variable9Name { get; set; }

        /// <summary>
        /// Global Variable9 Recording File Info.
        /// </summary>
        [DataMember]
        public string Variable9RecordingFileInfo { get; set; }

        /// <summary>Gets or sets the pin of the respondent</summary>
        [DataTableSearchable]
        [DataMember]
        [Column(Name = "BaseRspPin")]
        public string Pin { get; set; }

        /// <summary>Gets or sets the value of the ManualDialing property</summary>
        [DataMember]
        [Column(Name = "ManualDialing")]
        public int ManualDialing { get; set; }

        /// <summary>Gets or sets the InterviewerName property value</summary>
        [DataMember]
        [Column(Name = "ResInterviewerName")]
        public string InterviewerName { get; set; }

        /// <summary>Gets or sets the NextInterviewerName property value</summary>
        [DataMember]
        [Column(Name = "ResNextInterviewerName")]
        public string NextInterviewerName { get; set; }


        /// <summary>Gets or sets the values of the TimeSlots property</summary>
        [DataMember]
        public string TimeSlots { get; set; }

        /// <summary>Gets or sets the values of the time slot status</summary>
        [DataMember]
        public string TimeSlotStatus { get; set; }

        [DataMember]
        [Column(Name = "IsAnonymized")]
        public bool IsAnonymized { get; set; }

        /// <summary>Gets a value indicating whether the personal information is obfuscated</summary>
        [DataMember]
        public bool IsPersonalInformationObfuscated { get; set; }
    }
}
