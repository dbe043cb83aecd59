/*
 * Form data for the portal sign-in page: email and password are both required, with labels and
 * error text taken from the resource files, and the password is marked for rendering as a password
 * field.
 */
using System.ComponentModel.DataAnnotations;

namespace A4Survey.Areas.Portal.Models
{
  public class LoginModel
  {
    public int ClientId { get; set; }

    public string ReturnUrl { get; set; }

    [Required(ErrorMessageResourceName = "RequiredField", ErrorMessageResourceType = typeof(Resources.ErrorMessages))]
    [Display(Name = "Email", ResourceType = typeof(Resources.Labels))]
    public string Email { get; set; }

    [Required(ErrorMessageResourceName = "RequiredField", ErrorMessageResourceType = typeof(Resources.ErrorMessages))]
    [DataType(DataType.Password)]
    [Display(Name = "Password", ResourceType = typeof(Resources.Labels))]
    public string Password { get; set; }
  }
}
