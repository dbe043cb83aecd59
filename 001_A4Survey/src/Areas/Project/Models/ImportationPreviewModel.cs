/*
 * Carries a project id and a task id held as a string.
 */
namespace A4Survey.Areas.Project.Models
{
    public class ImportationPreviewModel
    {
        public int ProjectId { get; set; }
        public string TaskId { get; set; }
    }
}
