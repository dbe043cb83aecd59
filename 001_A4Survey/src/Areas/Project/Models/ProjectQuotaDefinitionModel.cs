/*
 * Holds a project's name and location for the quota definition page.
 */
namespace A4Survey.Areas.Project.Models
{
    public class ProjectQuotaDefinitionModel
    {
        public string ProjectName { get; set; }

        public string Location { get; set; }
    }
}
