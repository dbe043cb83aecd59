/*
 * Identifies the project and module whose synchronization history is shown.
 */
namespace A4Survey.Areas.Project.Models
{
  public class SynchronizationHistoryModel
  {
    public int ProjectId { get; set; }

    public int ModuleId { get; set; }
  }
}
