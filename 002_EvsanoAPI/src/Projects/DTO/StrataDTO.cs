/*
 * Serializable quota stratum with its label, status and increment value.
 */
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
  [DataContract]
  public class StrataDTO
  {
    /// <summary>
    /// QuotaStratum is a string here but an int in StratasDTO.
    /// </summary>
    [DataMember]
    public string QuotaStratum { get; set; }
    [DataMember]
    public string QuotaLabel { get; set; }
    [DataMember]
    public int QuotaStatus { get; set; }
    [DataMember]
    public int IncrementValue { get; set; }
  }
}
