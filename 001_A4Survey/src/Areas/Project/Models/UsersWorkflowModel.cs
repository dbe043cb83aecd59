/*
 * Form model pairing user ids with a workflow id; both strings are required.
 */
using System.ComponentModel.DataAnnotations;

namespace A4Survey.Areas.Project.Models
{
  public class UsersWorkflowModel
  {
    [Required]
    public string UserIds { get; set; }

    [Required]
    public string WorkflowId { get; set; }
  }
}
