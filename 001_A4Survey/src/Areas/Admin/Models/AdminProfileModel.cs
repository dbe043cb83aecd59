/*
 * Holds a new password and its confirmation for the admin profile form; ValidateProfile adds an
 * error under the ConfirmPassword key when they differ.
 */
using A4Survey.Filters;

using Evsano.Data;
using Evsano.Model.EvsanoDatabase;
using Evsano.Model.ClientDatabase;
using Resources;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using System.Web.UI.WebControls;

namespace A4Survey.Areas.Admin.Models
{
    public class AdminProfileModel
    {
        public AdminProfileModel()
        {
            
        }

        [Required]
        public string Password { get; set; }

        [Required]
        public string ConfirmPassword { get; set; }

        public void ValidateProfile(ModelStateDictionary modelState)
        {
            // An empty Password skips the comparison, so only a non-empty mismatch such as "abc"
            // against "abd" adds the error.
            if (!string.IsNullOrEmpty(Password) && Password != ConfirmPassword)
            {
                modelState.AddModelError("ConfirmPassword", ErrorMessages.PasswordConfirmationDoNotMatch);
            }
        }
    }
}
