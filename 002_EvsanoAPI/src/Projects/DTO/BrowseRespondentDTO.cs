/*
 * Describes one respondent for browsing as a data contract: call scheduling and history, status
 * flags, ten numbered variable slots and per-case metadata. Many numeric, date and flag members
 * are nullable and so stay null when unset, whereas plain ints and bools such as TimeSlot,
 * Completed, Blocked and Active read 0 or false. LocationText is the only computed member; it
 * turns Location into a localized label from the Labels resources.
 */
using Evsano.Resources;
using System;
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class BrowseRespondentDTO
	{
        #region Constructors

        /// <summary>
        /// Empty, so every property starts at its type default: null for strings and nullable
        /// members, 0 for ints, false for bools.
        /// </summary>
        public BrowseRespondentDTO() { }

        #endregion

        #region Properties

        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public string Language { get; set; }

        [DataMember]
        public int? TimeZone { get; set; }

        /// <summary>
        /// The DateTime? members such as CallbackDate, LastCallDate, PreviousCallDate and Modified
        /// can be null, so reading .Value without first checking HasValue throws.
        /// </summary>
        [DataMember]
        public DateTime? CallbackDate { get; set; }

        [DataMember]
        public string IntervCall { get; set; }

        [DataMember]
        public string AgentName { get; set; }

        /// <summary>
        /// Unlike CallCount and Priority, TimeSlot and IntLevel are plain ints, so they read 0 when
        /// never set instead of null.
        /// </summary>
        [DataMember]
        public int TimeSlot { get; set; }

        [DataMember]
        public int? CallCount { get; set; }

        [DataMember]
        public DateTime? LastCallDate { get; set; }

        [DataMember]
        public string Version { get; set; }

        [DataMember]
        public int? Priority { get; set; }

        [DataMember]
        public bool Completed { get; set; }

        /// <summary>
        /// ConfidPhone, CompPredictive, Call, Monitored and CyclePhoneNumber are bool? and so have
        /// three states: true, false and null.
        /// </summary>
        [DataMember]
        public bool? ConfidPhone { get; set; }

        [DataMember]
        public int? Seed { get; set; }

        [DataMember]
        public string Phone { get; set; }

        [DataMember]
        public string CodeResult { get; set; }

        [DataMember]
        public string CodeVerbose { get; set; }

        [DataMember]
        public int? WaveNo { get; set; }

        [DataMember]
        public bool Blocked { get; set; }

        [DataMember]
        public bool? CompPredictive { get; set; }

        [DataMember]
        public bool? Call { get; set; }

        [DataMember]
        public bool? Monitored { get; set; }

        [DataMember]
        public int? LastCompQuest { get; set; }

        [DataMember]
        public DateTime? PreviousCallDate { get; set; }

        [DataMember]
        public int? WaveImportNo { get; set; }

        [DataMember]
        public int? ProjectId { get; set; }

        [DataMember]
        public int? CollectMode { get; set; }

        [DataMember]
        public int? ModifiedBy { get; set; }

        [DataMember]
        public DateTime? Modified { get; set; }

        [DataMember]
        public int? PanelistId { get; set; }

        /// <summary>
        /// Must be non-null whenever LocationText is read, because that getter calls IndexOf on it
        /// directly.
        /// </summary>
        [DataMember]
        public string Location { get; set; }

        /// <summary>
        /// Gets its result from a case-insensitive ordinal search for "Client" anywhere in
        /// Location: "ClientSite" or "myCLIENT" give Labels.Client, while "Server01" gives
        /// Labels.Server. With no setter and no backing field, its value always follows the current
        /// Location.
        /// </summary>
        [DataMember]
        public string LocationText { get { return Location.IndexOf("Client", StringComparison.OrdinalIgnoreCase) == -1 ? Labels.Server : Labels.Client; } }

        [DataMember]
        public bool Active { get; set; }

        [DataMember]
        public string DialingMode { get; set; }

        [DataMember]
        public bool RestrictionOverride { get; set; }

        [DataMember]
        public int IntLevel { get; set; }

        [DataMember]
        public string NextIntervCall { get; set; }

        [DataMember]
        public string StrataOpened { get; set; }

        [DataMember]
        public bool? CyclePhoneNumber { get; set; }

        [DataMember]
        public bool CallBack { get; set; }

        [DataMember]
        public bool DoNotCall { get; set; }

        [DataMember]
        public bool Online { get; set; }

        [DataMember]
        public int? A4SRespondentId { get; set; }

        /// <summary>
        /// Members sharing a digit form one slot: VariableN holds a value, VariableNName a name and
        /// VariableNRecordingFileInfo a recording file string. Because the ten slots are fixed
        /// properties rather than a collection, a client reads slot N by its member names, and an
        /// eleventh slot would need three new members here.
        /// </summary>
        [DataMember]
        public string Variable0 { get; set; }

        [DataMember]
        public string Variable0Name { get; set; }

        [DataMember]
        public string Variable0RecordingFileInfo { get; set; }

        [DataMember]
        public string Variable1 { get; set; }

        [DataMember]
        public string Variable1Name { get; set; }

        [DataMember]
        public string Variable1RecordingFileInfo { get; set; }

        [DataMember]
        public string Variable2 { get; set; }

        [DataMember]
        public string Variable2Name { get; set; }

        [DataMember]
        public string Variable2RecordingFileInfo { get; set; }

        [DataMember]
        public string Variable3 { get; set; }

        [DataMember]
        public string Variable3Name { get; set; }

        [DataMember]
        public string Variable3RecordingFileInfo { get; set; }

        [DataMember]
        public string Variable4 { get; set; }

        [DataMember]
        public string Variable4Name { get; set; }

        [DataMember]
        public string Variable4RecordingFileInfo { get; set; }

        [DataMember]
        public string Variable5 { get; set; }

        [DataMember]
        public string Variable5Name { get; set; }

        [DataMember]
        public string Variable5RecordingFileInfo { get; set; }

        [DataMember]
        public string Variable6 { get; set; }

        [DataMember]
        public string Variable6Name { get; set; }

        [DataMember]
        public string Variable6RecordingFileInfo { get; set; }

        [DataMember]
        public string Variable7 { get; set; }

        [DataMember]
        public string Variable7Name { get; set; }

        [DataMember]
        public string Variable7RecordingFileInfo { get; set; }

        [DataMember]
        public string Variable8 { get; set; }

        [DataMember]
        public string Variable8Name { get; set; }

        [DataMember]
        public string Variable8RecordingFileInfo { get; set; }

        [DataMember]
        public string Variable9 { get; set; }

        [DataMember]
        public string Variable9Name { get; set; }

        [DataMember]
        public string Variable9RecordingFileInfo { get; set; }

        [DataMember]
        public bool Recoded { get; set; }

        [DataMember]
        public string Pin { get; set; }

        [DataMember]
        public int ManualDialing { get; set; }

        [DataMember]
        public string InterviewerName { get; set; }

        [DataMember]
        public string NextInterviewerName { get; set; }

        [DataMember]
        public bool IsAnonymized { get; set; }

        #endregion
    }
}
