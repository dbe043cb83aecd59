/*
 * Serializable record of one call made to a respondent: its result, timing, mode, phone, rules and
 * notes.
 */
using System;
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
  [DataContract]
  public class HistoricDTO
  {
    [DataMember]
    public string RespondentId { get; set; }
    [DataMember]
    public int CallNumber { get; set; }
    [DataMember]
    public string Interviewer { get; set; }
    [DataMember]
    public string InterviewerName { get; set; }
    [DataMember]
    public string Result { get; set; }
    [DataMember]
    public DateTime CallDate { get; set; }
    [DataMember]
    public TimeSlotModeEnum TimeSlot { get; set; }
    /// <summary>
    /// The call duration is carried in a DateTime; only its time of day is meant to be read.
    /// </summary>
    [DataMember]
    public DateTime CallDuration { get; set; }
    /// <summary>
    /// Formats the time of day on a 24-hour clock, so 4 minutes 35 seconds gives "00:04:35". Any
    /// date part is not shown, so a duration of a day or more loses the whole days.
    /// </summary>
    [DataMember]
    public string Duration { get => CallDuration.ToString("HH:mm:ss"); }
    [DataMember]
    public int ProjectId { get; set; }
    [DataMember]
    public int CollectMode { get; set; }
    [DataMember]
    public string CollectModeValue { get; set; }
    [DataMember]
    public string Phone { get; set; }
    [DataMember]
    public string DialingMode { get; set; }
    /// <summary>
    /// RuleId and ExtRuleId are nullable ids. The Rule and ExtendedRule objects further down are
    /// separate members that are filled in independently.
    /// </summary>
    [DataMember]
    public int? RuleId { get; set; }
    [DataMember]
    public int? ExtRuleId { get; set; }
    /// <summary>
    /// Null when no callback is scheduled.
    /// </summary>
    [DataMember]
    public DateTime? NextCallBack { get; set; }
    [DataMember]
    public string Diagnostics { get; set; }
    [DataMember]
    public HistoricNotesDTO Notes { get; set; }
    [DataMember]
    public RuleDTO Rule { get; set; }
    [DataMember]
    public ExtendedRuleDTO ExtendedRule { get; set; }
  }
}
