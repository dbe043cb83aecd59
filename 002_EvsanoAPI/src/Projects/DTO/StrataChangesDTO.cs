/*
 * Serializable request to apply one PatchActions operation to a set of quota stratum ids.
 */
using CommandCenter.API.Enums;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
  [DataContract]
  public class StrataChangesDTO
  {
    [DataMember]
    public PatchActions Action { get; set; }
    [DataMember]
    public IEnumerable<int> Ids { get; set; }
  }
}
