/*
 * Maps a CaseRestrictionDTO into a form model for one case restriction tied to a user, with
 * attributes that require a user name and a criterion. ProjectId is not copied from the DTO and
 * must be set by the caller. Validate adds no extra rules.
 */
using Evsano.API.Projects.DTO;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace A4Survey.Areas.Project.Models;

public class CaseRestrictionModel : IValidatableObject
{
    public CaseRestrictionModel()
    {
    }

    public CaseRestrictionModel(CaseRestrictionDTO caseRestriction)
    {
        Id = caseRestriction.Id;
        UserId = caseRestriction.UserId;
        UserName = caseRestriction.UserName;
        Criterion = caseRestriction.Criterion;
        Comment = caseRestriction.Comment;
        Enabled = caseRestriction.Enabled;
    }

    public int ProjectId { get; set; }
    public int Id { get; set; }
    public int UserId { get; set; }

    [Required]
    public string UserName { get; set; }

    [Required]
    public string Criterion { get; set; }

    public string Comment { get; set; }
    public bool Enabled { get; set; }

    public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
    {
        return Enumerable.Empty<ValidationResult>();
    }
}
