/*
 * Serializable quota stratum with an integer stratum key, a label, a status and an increment.
 */
using Evsano.API.Enums;
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
  [DataContract]
  public class StratasDTO
  {
    /// <summary>
    /// An int key, so it binds to numeric stratum identifiers only.
    /// </summary>
    [DataMember]
    public int QuotaStratum { get; set; }
    [DataMember]
    public string QuotaLabel { get; set; }
    [DataMember]
    public int QuotaStatus { get; set; }
    [DataMember]
    public int IncrementValue { get; set; }
  }
}
