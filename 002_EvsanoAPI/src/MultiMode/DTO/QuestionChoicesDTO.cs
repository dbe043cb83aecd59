/*
 * Holds one question choice with its code, name, parent id and index.
 */
namespace Evsano.API.MultiMode.DTO
{
  public class QuestionChoicesDTO
  {
    public int Id { get; set; }
    public string Code { get; set; }
    public string Name { get; set; }
    public int ParentId { get; set; }
    public int Index { get; set; }
  }
}
