/*
 * Holds the note text for one respondent's call, keyed by respondent id and call number.
 */
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
  public class HistoricNotesDTO
  {
    [DataMember]
    public string RespondentId { get; set; }
    [DataMember]
    public int CallNumber { get; set; }
    [DataMember]
    public string Notes { get; set; }
  }
}
