/*
 * Holds one question-tree node; IsQuestion distinguishes questions from other nodes.
 */
using Evsano.API.DTO;

namespace Evsano.API.MultiMode.DTO
{
  public class QuestionDTO
  {
    public int Id { get; set; }
    [DataTableSearchable]
    public string Name { get; set; }
    public int ParentId { get; set; }
    public bool IsQuestion { get; set; }
  }
}
