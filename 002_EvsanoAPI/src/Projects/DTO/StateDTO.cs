/*
 * Serializable request that sets a respondent's blocked flag within one project.
 */
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
  [DataContract]
  public class StateDTO
  {
    [DataMember]
    public string RespondentId { get; set; }
    [DataMember]
    public bool Blocked { get; set; }
    [DataMember]
    public int ProjectId { get; set; }
  }
}
