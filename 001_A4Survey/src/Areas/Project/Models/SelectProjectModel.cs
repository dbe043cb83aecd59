/*
 * Carries a project picker's display options and the chosen project's id and name, both marked
 * Required.
 */
using A4Survey.ValidationAttributes;
using System.ComponentModel.DataAnnotations;

namespace A4Survey.Areas.Project.Models;

public class SelectProjectModel
{
    public string Title { get; set; }
    public int HideProjectId { get; set; }
    public string ConfirmDialogResources { get; set; }
    public bool ShowRoleOnly { get; set; }

    [Required]
    public int ProjectId { get; set; }

    [Required]
    public string ProjectName { get; set; }
}
