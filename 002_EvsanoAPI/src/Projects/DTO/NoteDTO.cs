/*
 * Serializable note left on a respondent for a question and matrix entry, with its author and the
 * last modification.
 */
using System;
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
  [DataContract]
  public class NoteDTO
  {
    [DataMember]
    public string RespondentId { get; set; }
    [DataMember]
    public DateTime DateTime { get; set; }
    [DataMember]
    public string Interviewer { get; set; }
    [DataMember]
    public string InterviewerName { get; set; }
    [DataMember]
    public string Question { get; set; }
    /// <summary>
    /// Matrix is a long, not an int.
    /// </summary>
    [DataMember]
    public long Matrix { get; set; }
    [DataMember]
    public string RespondentNote { get; set; }
    [DataMember]
    public int ProjectId { get; set; }
    [DataMember]
    public int CollectMode { get; set; }
    [DataMember]
    public int ModifiedBy { get; set; }
    /// <summary>
    /// ModifiedDate is nullable, while ModifiedBy is a plain int that reads as 0 when unset.
    /// </summary>
    [DataMember]
    public DateTime? ModifiedDate { get; set; }
  }
}
