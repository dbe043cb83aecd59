/*
 * Input model for one variable name, which must be present and at least one character long.
 */
using System.ComponentModel.DataAnnotations;

namespace A4Survey.Areas.Project.Models
{
  public class AcdVariable
  {
    [Required(ErrorMessageResourceName = "RequiredField", ErrorMessageResourceType = typeof(Resources.ErrorMessages))]
    [MinLength(1)]
    public string Variable { get; set; }
  }
}
