/*
 * Serializable log entry for one change to a respondent field, holding the new and previous
 * values, the source of the change, a comment and who made the change and when.
 */
using Evsano.API.Enums;
using System;
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
  [DataContract]
  public class RespondentModifLogDTO
  {
    [DataMember]
    public int Id { get; set; }
    [DataMember]
    public string RespondentId { get; set; }
    [DataMember]
    public string Action { get; set; }
    [DataMember]
    public string FieldName { get; set; }
    [DataMember]
    public string FieldValue { get; set; }
    /// <summary>
    /// OldFieldValue and FieldValue together give the before and after of a single field change.
    /// </summary>
    [DataMember]
    public string OldFieldValue { get; set; }
    /// <summary>
    /// Source is a ModifLogTypeEnum, while Action is free text with a separate numeric ActionId.
    /// </summary>
    [DataMember]
    public ModifLogTypeEnum Source { get; set; }
    [DataMember]
    public string Comment { get; set; }
    [DataMember]
    public string ModifiedBy { get; set; }
    [DataMember]
    public DateTime Modified { get; set; }
    [DataMember]
    public int ActionId { get; set; }
  }
}
