/*
 * Identifies the project and module whose integration tasks are viewed.
 */
namespace A4Survey.Areas.Project.Models
{
  public class ViewIntegrationTasksModel
  {
    public int ProjectId { get; set; }

    public int ModuleId { get; set; }
  }
}
