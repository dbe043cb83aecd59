/*
 * Minimal questionnaire entry holding the id, the name and the folder it sits in.
 */
namespace Evsano.API.MultiMode.DTO
{
  public class MultiModeQuestionnaireListIemDTO
  {
    public int Id { get; set; }
    public string Name { get; set; }
    public int FolderId { get; set; }
    public string FolderName { get; set; }
  }
}
