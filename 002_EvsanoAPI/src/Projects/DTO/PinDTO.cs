/*
 * Serializable record of a respondent's PIN in a project, with who changed it and when.
 */
using System.Runtime.Serialization;
using System;

namespace Evsano.API.Projects.DTO
{
  [DataContract]
  public class PinDTO
  {
    [DataMember]
    public string RespondentId { get; set; }
    /// <summary>
    /// RespondentPin is a string, so any leading zeros are kept.
    /// </summary>
    [DataMember]
    public string RespondentPin { get; set; }
    [DataMember]
    public int ModifiedBy { get; set; }
    [DataMember]
    public DateTime Modified { get; set; }
    [DataMember]
    public int ProjectId { get; set; }
  }
}
