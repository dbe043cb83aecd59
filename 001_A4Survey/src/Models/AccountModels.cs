/*
 * View models for the sign-in, password change and reset, MFA code, email registration,
 * registration and forgotten-password forms, plus a profile entity and a small login record. Every
 * model deriving from LoginLayoutModel reads logo settings from application configuration in the
 * base constructor, before its own fields are set. Both SetAvailableContexts methods turn context
 * names into dropdown items and preselect the first name that does not contain "system".
 * ResetPasswordModel.ValidateModel adds policy, reuse and confirmation errors, but only to a model
 * state that has already passed attribute validation.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Mvc;
using Evsano.API.Security;
using Evsano.Data;
using Evsano.Framework;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Evsano.Framework.Configuration;

namespace A4Survey.Models
{
    /// <summary>
    /// Mapped to the UserProfile table; the database generates UserId as an identity value on
    /// insert.
    /// </summary>
    [Table("UserProfile")]
    public class UserProfile
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int UserId { get; set; }
        public string UserName { get; set; }
    }

    /// <summary>
    /// The new password must be 6 to 100 characters, where {0} in the message is the display name
    /// and {2} the minimum length, and ConfirmPassword must equal NewPassword.
    /// </summary>
    public class LocalPasswordModel
    {
        [Required]
        [DataType(DataType.Password)]
        [Display(Name = "Current password")]
        public string OldPassword { get; set; }

        [Required]
        [StringLength(100, ErrorMessage = "The {0} must be at least {2} characters long.", MinimumLength = 6)]
        [DataType(DataType.Password)]
        [Display(Name = "New password")]
        public string NewPassword { get; set; }

        [DataType(DataType.Password)]
        [Display(Name = "Confirm new password")]
        [System.ComponentModel.DataAnnotations.Compare("NewPassword", ErrorMessage = "The new password and confirmation password do not match.")]
        public string ConfirmPassword { get; set; }
    }

    /// <summary>
    /// The constructor fills AppLogoURL and LoginLogoClass from configuration, and each subclass
    /// supplies its page title through Title.
    /// </summary>
    public abstract class LoginLayoutModel
    {
        public abstract string Title { get; }
        public LoginLayoutModel()
        {
            // Both keys are read on every construction; only the logo URL decides whether styling
            // is applied, and the CSS key falls back to an empty string.
            string imageUrl = ConfigManager.ApplicationConfig.GetString(@"ApplicationImageUrl_LogoLogin");
            string logoCss = ConfigManager.ApplicationConfig.GetString(@"ApplicationImageUrl_LogoLoginCSS", string.Empty);

            // With no configured logo both properties stay null. Example: URL logo.png and CSS
            // height:40px give style='background: url(logo.png); height:40px' and the class
            // provided.
            if (!string.IsNullOrEmpty(imageUrl))
            {
                this.AppLogoURL = string.Format(@"style='background: url({0}); {1}'", imageUrl, logoCss);
                this.LoginLogoClass = @"provided";
            }
        }
        public string AppLogoURL { get; set; }

        public string LoginLogoClass { get; set; }
    }

    public class LoginModel : LoginLayoutModel
    {
        public LoginModel()
        {
            this.UserName = string.Empty;
            this.Password = string.Empty;
            this.Contexts = new List<SelectListItem>();
        }

        /// <summary>
        /// With more than one context, appends one item per name and selects only the first name
        /// lacking "system" in any letter case; with zero or one context the list is left as is.
        /// Example: SystemAdmin, Sales, Support selects Sales.
        /// </summary>
        public void SetAvailableContexts(IEnumerable<string> contexts)
        {
            if (contexts.Count() > 1)
            {
                bool selected = false;
                foreach (string context in contexts)
                {
                    // Once selected is true, the && short-circuits, so the assignment inside no
                    // longer runs and every later item stays unselected.
                    Contexts.Add(new SelectListItem { Text = context, Value = context, Selected = !selected && (selected = context.IndexOf("system", System.StringComparison.OrdinalIgnoreCase) == -1) });
                }
            }
        }

        /// <summary>
        /// A missing user name reports the InvalidLogin resource message rather than a generic
        /// required-field text.
        /// </summary>
        [Required(ErrorMessageResourceName = "InvalidLogin", ErrorMessageResourceType = typeof(Resources.ErrorMessages))]
        [Display(Name = "UserName", ResourceType = typeof(Resources.Labels))]
        public string UserName { get; set; }

        [DataType(DataType.Password)]
        [Display(Name = "Password", ResourceType = typeof(Resources.Labels))]
        public string Password { get; set; }

        [Display(Name = "Context", ResourceType = typeof(Resources.Labels))]
        public string Context { get; set; }

        [Display(Name = "Remember", ResourceType = typeof(Resources.InlineTexts))]
        public bool RememberMe { get; set; }

        public IList<SelectListItem> Contexts { get; set; }

        public override string Title
        {
            get { return Resources.Labels.LoginAccountPageTitle; }
        }

        public bool IsDisplayLoginMultiContextSelector { get; set; }

        public string LoginMessageTitle { get; set; }

        public string LoginMessage { get; set; }

        public string OnErrorRedirectURL { get; set; }
    }

    public class ResetPasswordModel: LoginLayoutModel
    {
        [Required(ErrorMessageResourceName = "RequiredField", ErrorMessageResourceType = typeof(Resources.ErrorMessages))]
        [Display(Name = "UserName", ResourceType = typeof(Resources.Labels))]
        public string UserName { get; set; }

        [DataType(DataType.Password)]
        [Display(Name = "CurrentPassword", ResourceType = typeof(Resources.Labels))]
        public string CurrentPassword { get; set; }

        [DataType(DataType.Password)]
        [Display(Name = "NewPassword", ResourceType = typeof(Resources.Labels))]
        public string Password { get; set; }

        [DataType(DataType.Password)]
        [Display(Name = "NewPasswordConfirmation", ResourceType = typeof(Resources.Labels))]
        public string ConfirmPassword { get; set; }

        [Display(Name = "Context", ResourceType = typeof(Resources.Labels))]
        public string Context { get; set; }

        public IList<SelectListItem> Contexts { get; set; }

        public bool IsMultiContext { get; set; }

        public bool IsPasswordExpired { get; set; }

        public string ReturnUrl { get; set; }

        public override string Title
        {
            get { return Resources.Labels.ResetPasswordPageTitle; }
        }

        /// <summary>
        /// Unlike LoginModel's version, this replaces Contexts with a new list on each call and
        /// sets IsMultiContext when more than one context is given; it never sets IsMultiContext
        /// back to false.
        /// </summary>
        public void SetAvailableContexts(IEnumerable<string> contexts)
        {
            this.Contexts = new List<SelectListItem>();

            if (contexts.Count() > 1)
            {
                bool defaultContextFound = false;
                foreach (string context in contexts)
                {
                    Contexts.Add(new SelectListItem { Text = context, Value = context, Selected = !defaultContextFound && (defaultContextFound = context.IndexOf("system", System.StringComparison.OrdinalIgnoreCase) == -1) });
                }

                IsMultiContext = true;
            }
        }

        /// <summary>
        /// Policy errors are added first. A new password equal to the current one, compared after
        /// ToLower, then adds an error and returns before the confirmation check; otherwise a
        /// confirmation mismatch, with null read as empty, adds an error on ConfirmPassword.
        /// </summary>
        public void ValidateModel(ModelStateDictionary modelState)
        {
            if (modelState.IsValid)
            {
                // Checks if there is a password policy on the client and validate the new password against it
                var user = Evsano.Data.DataContext.System.GetUser(this.UserName, this.Context);
                // An unknown user name or context skips the policy check but not the checks below.
                if (user != null)
                {
                    // ClientId is read through .Value, so the user record is expected to carry a
                    // client id.
                    var client = Evsano.Data.DataContext.System.GetClient(user.ClientId.Value, true);
                    if (client != null && client.HasPasswordPolicies)
                    {
                        // A null password becomes empty before the policy check, and that
                        // normalized value stays on the model.
                        Password = Password ?? string.Empty;
                        var policyValidationErrors = Evsano.Data.DataContext.System.GetAllPasswordPoliciesValidationErrors(client, user, Password);
                        foreach (var error in policyValidationErrors)
                            modelState.AddModelError(@"Password", error);
                    }
                }

                if (!string.IsNullOrEmpty(CurrentPassword))
                {
                    // Example: current Secret1 and new SECRET1 count as the same password.
                    if ((CurrentPassword ?? string.Empty).ToLower() == (Password ?? string.Empty).ToLower())
                    {
                        modelState.AddModelError(@"Password", Resources.ErrorMessages.NewPasswordSameAsCurrent);
                        return;
                    }
                }
                if ((Password ?? string.Empty) != (ConfirmPassword ?? string.Empty))
                {
                    modelState.AddModelError(@"ConfirmPassword", Resources.ErrorMessages.PasswordConfirmationDoNotMatch);
                }
            }
        }
    }

    /// <summary>
    /// The Required attribute is met by any non-null MfaCode array, even when its entries are
    /// empty.
    /// </summary>
    public class ValidateMfaModel : LoginLayoutModel
    {
        [Required(ErrorMessageResourceName = "RequiredField", ErrorMessageResourceType = typeof(Resources.ErrorMessages))]
        public string[] MfaCode { get; set; }

        public string Email { get; set; }
        public string MaskedEmail
        {
            get
            {
                if (string.IsNullOrEmpty(this.Email))
                {
                    return null;
                }

                return Regex.Replace(this.Email, @"(?<=[\w]{1})[\w-\._\+%]*(?=[\w]{1}@)", m => new string('*', m.Length));
            }
        }

        public bool RememberMe { get; set; }

        public override string Title
        {
            get { return Resources.Labels.ValidateMfaPageTitle; }
        }
    }

    /// <summary>
    /// Email must be present and pass EmailAddress format validation, each failure using its own
    /// resource message.
    /// </summary>
    public class EmailRegistrationModel : LoginLayoutModel
    {
        [Display(Name = "Email", ResourceType = typeof(Resources.Labels))]
        [Required(ErrorMessageResourceName = "RequiredField", ErrorMessageResourceType = typeof(Resources.ErrorMessages))]
        [EmailAddress(ErrorMessageResourceName = "EmailInvalid", ErrorMessageResourceType = typeof(Resources.ErrorMessages))]
        public string Email { get; set; }

        public override string Title
        {
            get { return Resources.Labels.ValidateMfaPageTitle; }
        }
    }

    /// <summary>
    /// Password is required and 6 to 100 characters long; ConfirmPassword must match it through the
    /// Compare attribute.
    /// </summary>
    public class RegisterModel
    {
        [Required(ErrorMessageResourceName = "RequiredField", ErrorMessageResourceType = typeof(Resources.ErrorMessages))]
        [Display(Name = "User name")]
        public string UserName { get; set; }

        [Required(ErrorMessageResourceName = "RequiredField", ErrorMessageResourceType = typeof(Resources.ErrorMessages))]
        [StringLength(100, ErrorMessage = "The {0} must be at least {2} characters long.", MinimumLength = 6)]
        [DataType(DataType.Password)]
        [Display(Name = "Password")]
        public string Password { get; set; }

        [DataType(DataType.Password)]
        [Display(Name = "Confirm password")]
        [System.ComponentModel.DataAnnotations.Compare("Password", ErrorMessage = "The password and confirmation password do not match.")]
        public string ConfirmPassword { get; set; }
    }

    public class ForgotPasswordModel
    {
        [Required(ErrorMessageResourceName = "RequiredField", ErrorMessageResourceType = typeof(Resources.ErrorMessages))]
        [Display(Name = "Email", ResourceType = typeof(Resources.Labels))]
        public string Email { get; set; }

        public bool ActionSuccess { get; set; }
    }

    public class CommandCenterLogin
    {
        public int UserId { get; set; }
        public string UserName { get; set; }
        public string Context { get; set; }
        public string Token { get; set; }
    }
}
