/*
 * Holds the controller, action and project id given at construction; all three can be changed
 * afterwards.
 */
namespace A4Survey.Areas.Project.Models
{
    public class MainHeaderModel
    {
        public MainHeaderModel(string controller, string action, int projectId)
        {
            this.Controller = controller;
            this.Action = action;
            this.ProjectId = projectId;
        }

        public string Controller { get; set; }

        public string Action { get; set; }

        public int ProjectId { get; set; }
    }
}
