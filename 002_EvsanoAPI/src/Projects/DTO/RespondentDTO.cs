/*
 * Carries one respondent record across a DataContract boundary, so each property marked DataMember
 * is part of the serialized form. Most scalar fields are nullable, so a value that was not
 * supplied stays absent instead of defaulting to zero or false. Flags such as Active, Online and
 * DoNotCall always carry a value. Ten numbered Variable and VariableName pairs hold extra
 * respondent values next to their names.
 */
using System;
using System.Runtime.Serialization;
using Evsano.API.Enums;

namespace Evsano.API.Projects.DTO
{
  [DataContract]
  public class RespondentDTO
  {
    [DataMember]
    public string Id { get; set; }
    /// <summary>
    /// A null here means no value was supplied; these codes never fall back to 0.
    /// </summary>
    [DataMember]
    public int? Language { get; set; }
    [DataMember]
    public int? TimeZone { get; set; }
    [DataMember]
    public string TimeZoneLong { get; set; }
    [DataMember]
    public DateTime? CallbackDate { get; set; }
    [DataMember]
    public string IntervCall { get; set; }
    /// <summary>
    /// TimeSlot is a non-nullable enum, so an unset value reads as the enum's zero value rather
    /// than null.
    /// </summary>
    [DataMember]
    public TimeSlotModeEnum TimeSlot { get; set; }
    [DataMember]
    public int? CallCount { get; set; }
    [DataMember]
    public DateTime? LastCallDate { get; set; }
    [DataMember]
    public string Version { get; set; }
    [DataMember]
    public int? Priority { get; set; }
    [DataMember]
    public bool? Completed { get; set; }
    [DataMember]
    public bool? ConfidPhone { get; set; }
    /// <summary>
    /// Seed is a nullable decimal, so fractional values keep their exact decimal digits.
    /// </summary>
    [DataMember]
    public decimal? Seed { get; set; }
    [DataMember]
    public string Phone { get; set; }
    [DataMember]
    public string CodeResult { get; set; }
    [DataMember]
    public int? WaveNo { get; set; }
    [DataMember]
    public bool? Blocked { get; set; }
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
    /// <summary>
    /// ProjectId and CollectMode are nullable here, unlike the plain ints in the note, PIN and
    /// state records.
    /// </summary>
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
    [DataMember]
    public string Location { get; set; }
    /// <summary>
    /// From here the booleans are non-nullable, so a missing value reads as false rather than null.
    /// </summary>
    [DataMember]
    public bool Active { get; set; }
    /// <summary>
    /// Like TimeSlot, DialingMode has no null state and defaults to its zero value.
    /// </summary>
    [DataMember]
    public DialingModeEnum DialingMode { get; set; }
    [DataMember]
    public bool RestrictionOverride { get; set; }
    [DataMember]
    public int IntLevel { get; set; }
    [DataMember]
    public string NextIntervCall { get; set; }
    /// <summary>
    /// StrataOpened uses the QuotaStatus enum, while StrataDTO and StratasDTO hold their
    /// QuotaStatus as a plain int.
    /// </summary>
    [DataMember]
    public QuotaStatus StrataOpened { get; set; }
    [DataMember]
    public string AgentName { get; set; }
    [DataMember]
    public bool CyclePhoneNumber { get; set; }
    [DataMember]
    public bool CallBack { get; set; }
    [DataMember]
    public bool DoNotCall { get; set; }
    [DataMember]
    public bool Online { get; set; }
    /// <summary>
    /// A nullable integer id kept beside the string Id.
    /// </summary>
    [DataMember]
    public int? A4SRespondentId { get; set; }
    /// <summary>
    /// Variable0 to Variable9 each pair a value with the VariableNName of the same index. A value
    /// read without its matching name loses its meaning.
    /// </summary>
    [DataMember]
    public string Variable0 { get; set; }
    [DataMember]
    public string Variable0Name { get; set; }
    [DataMember]
    public string Variable1 { get; set; }
    [DataMember]
    public string Variable1Name { get; set; }
    [DataMember]
    public string Variable2 { get; set; }
    [DataMember]
    public string Variable2Name { get; set; }
    [DataMember]
    public string Variable3 { get; set; }
    [DataMember]
    public string Variable3Name { get; set; }
    [DataMember]
    public string Variable4 { get; set; }
    [DataMember]
    public string Variable4Name { get; set; }
    [DataMember]
    public string Variable5 { get; set; }
    [DataMember]
    public string Variable5Name { get; set; }
    [DataMember]
    public string Variable6 { get; set; }
    [DataMember]
    public string Variable6Name { get; set; }
    [DataMember]
    public string Variable7 { get; set; }
    [DataMember]
    public string Variable7Name { get; set; }
    [DataMember]
    public string Variable8 { get; set; }
    [DataMember]
    public string Variable8Name { get; set; }
    [DataMember]
    public string Variable9 { get; set; }
    [DataMember]
    public string Variable9Name { get; set; }
    [DataMember]
    public string Pin { get; set; }
    /// <summary>
    /// ManualDialing is a plain int, not a flag, so it defaults to 0.
    /// </summary>
    [DataMember]
    public int ManualDialing { get; set; }
    [DataMember]
    public string InterviewerName { get; set; }
    [DataMember]
    public string NextInterviewerName { get; set; }
    [DataMember]
    public string TimeSlots { get; set; }
    /// <summary>
    /// These two flags are independent booleans; setting either one changes no other field in this
    /// class.
    /// </summary>
    [DataMember]
    public bool IsPersonalInformationObfuscated { get; set; }
    [DataMember]
    public bool IsAnonymized { get; set; }
  }
}
