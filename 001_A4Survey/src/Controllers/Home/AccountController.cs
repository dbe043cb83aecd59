/*
 * Handles sign-in for the web app: password login, JWT-based single sign-on through an 'ssot'
 * query value, SAML sign-in and sign-out through Sustainsys commands, email MFA, email
 * registration, and password reset by an emailed token. Most actions pass the real work to
 * LoginManager and DataContext.System. Their exceptions become redirects to the next step, or
 * model errors shown on the redisplayed view. Session state links the steps: the MFA and
 * registration actions read Session.ClientId and Session.User from an earlier login attempt, and
 * the SAML actions read the user name back from Session.SAML.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Configuration;
using System.Web.Mvc;
using Evsano.API;
using Evsano.API.Enums.Security;
using Evsano.API.Exceptions;
using Evsano.Data;
using Evsano.Framework;
using Evsano.Framework.Configuration;
using Evsano.Model.EvsanoDatabase;
using Evsano.Utilities;
using A4Survey.Filters;
using A4Survey.Models;
using A4Survey.Helpers;
using A4Survey.Results;
using MvcThrottle;
using Resources;
using Sustainsys.Saml2;
using Sustainsys.Saml2.Configuration;
using Torrira.Diagnostic;
using Torrira.EmailManagement.Business;
using Torrira.Util;
using Evsano.Data.Helpers;

namespace A4Survey.Controllers.Home;

/// <summary>
/// Every action needs an authenticated request unless it is marked AllowAnonymous, and every action
/// also passes through LoginAuthorizationFilter.
/// </summary>
[Authorize]
[LoginAuthorizationFilter]
public class AccountController : Controller
{
    /// <summary>
    /// The order of checks matters. A logged-in user goes home first, then an ssot token wins over
    /// everything else, and only then is the session cookie cleared. loginError skips the SSO-only
    /// redirect, so a failed SAML attempt, which redirects here with loginError=true, shows the
    /// form instead of going straight back to sign-in.
    /// </summary>
    [EnableThrottling]
    [AllowAnonymous]
    [OutputCache(NoStore = true, Duration = 0)]
    public ActionResult Login(bool loginError = false, string onErrorRedirectURL = null)
    {
        // All three checks are needed: a request can be authenticated while the session user is
        // missing or has id 0, and then the form is shown.
        if (Request.IsAuthenticated && Session.User != null && Session.User.Id > 0)
        {
            return LoginManager.RedirectToHome(ControllerContext, onErrorRedirectURL);
        }

        //Check if the passed in 'ssot' parameter is value. 
        //Should not be empty, should be a valid Base64 string. the IP of the request should be in the list of allowed IPs and the signature should be valid.
        if (Request.QueryString.AllKeys.Contains("ssot"))
        {
            // AllKeys.Contains is true even for an empty ssot value, so any ssot key ends here and
            // the login form is never rendered on this path.
            var ssot = HttpUtility.HtmlDecode(Request.QueryString["ssot"]);
            return LoginManager.AuthenticateJwtBasedSso(ControllerContext, ssot);
        }

        LoginManager.ClearSessionCookie(ControllerContext);

        // An unauthenticated user goes to the Sustainsys sign-in endpoint. A user the SAML module
        // has already authenticated goes to SAML(), which builds the application session from that
        // identity.
        if (ConfigManager.ApplicationConfig.UseSingleSignOnOnly && !loginError)
        {
            if (!ControllerContext.HttpContext.User.Identity.IsAuthenticated)
            {
                return Redirect("~/Saml2/SignIn");
            }
            else
            {
                return RedirectToAction(nameof(AccountController.SAML));
            }
        }
        // The language is set before the message lookup, because the message is fetched for
        // Context.Session.Language.
        InitializeLanguageFromQueryString(null);

        var loginPageMessage = LoginPageMessageHelper.GetLoginPageMessage(Context.Session.Language, true);
        var model = new LoginModel { LoginMessageTitle = loginPageMessage.Title, LoginMessage = loginPageMessage.Message };

        //If there is a passed in redirect URL then this page is being redirected to because
        //the user's session expired somehow. Display a message letting them know that the
        //session has expired.

        //Add warning about session timeout.
        if (!string.IsNullOrEmpty(onErrorRedirectURL)) // ReturnUrl only not empty when redirected to the login page from the other pages
        {
            // The empty key makes this a model-level error shown in the summary rather than beside
            // a field.
            ModelState.AddModelError("", ErrorMessages.SessionTimeoutOccured);
        }

        //Add warning about unauthorized access (passed through parameter when user is logged off after change in permission).
        if (loginError) ModelState.AddModelError("", ErrorMessages.AccessNotAuthorized);

        return View(model);
    }

    //
    // POST: /Account/Login
    [AllowAnonymous]
    [HttpPost]
    [EnableThrottling]
    [RedirectAuthenticatedToHomeActionFilter]
    public ActionResult Login(LoginModel model)
    {
        // The client lookup runs before ModelState is checked, so multi-client and SAML users are
        // redirected even when the password is empty. Example: a user name found in two clients
        // gives Count() 2 and goes to MultiMode login; found in one SAML client, it goes to
        // SAMLSignIn.
        var clients = DataContext.System.GetClientsByUserName(model.UserName);

        if (clients != null && clients.Count() > 1)
        {
            return MultiModeLoginRequiredAction(model.UserName);
        }

        // The value is null when no client matches. The SAML check is then skipped and normal
        // authentication runs.
        var clientId = clients?.FirstOrDefault()?.Id;

        if (clientId.HasValue && DataContext.Config.IsClientSaml(clientId.Value))
        {
            return RedirectToAction("SAMLSignIn", "Account", new { context = "Home", userName = model.UserName });
        }

        if (ModelState.IsValid)
        {
            model.UserName = model.UserName.Trim();
            // A null password becomes an empty string, so Trim cannot throw on it.
            model.Password = (model.Password ?? string.Empty).Trim();

            try
            {
                // On success, the result of AuthenticateUser is returned directly. Cases that need
                // another step arrive as exceptions. The specific catches come before the general
                // one: lockout shows its own message, while any other failure shows only the
                // generic invalid-login text.
                return LoginManager.AuthenticateUser(model.UserName, model.Password, null, ControllerContext, false);
            }
            catch (PasswordExpiredException)
            {
                return RedirectToAction("ResetPassword",
                    new { expired = true, username = model.UserName });
            }
            catch (MultiModeLoginRequiredException)
            {
                return MultiModeLoginRequiredAction(model.UserName);
            }
            catch (MultiFactorAuthenticationRequiredException)
            {
                return RedirectToAction("ValidateMfa", "Account");
            }
            catch (EmailRegistrationRequiredException)
            {
                return RedirectToAction("EmailRegistration", "Account");
            }
            catch (LockedOutException ex)
            {
                ModelState.AddModelError("", ex.Message);
            }
            catch (Exception)
            {
                ModelState.AddModelError("", ErrorMessages.InvalidLogin);
            }
        }

        // If we got this far, something failed, redisplay form
        return View(model);
    }

    //
    // GET: /Account/ResetPassword
    [AllowAnonymous]
    [OutputCache(NoStore = true, Duration = 0)]
    [RedirectAuthenticatedToHomeActionFilter]
    public ActionResult ResetPassword(bool expired = false, string context = null, string username = null, string returnUrl = null)
    {
        // Once a reset has succeeded in this session, coming back to the page logs the user off
        // instead of showing the form again.
        if (Session.Login.HasResetPassword)
        {
            return LoginManager.LogOff(ControllerContext);
        }

        var user = DataContext.System.GetUser(username, context);
        // An unknown user name gives a null user, and the language falls back to an empty string.
        var language = user?.Language ?? string.Empty;

        InitializeLanguageFromQueryString(language);

        var model = new ResetPasswordModel
        {
            IsPasswordExpired = expired, Context = context, UserName = username, ReturnUrl = returnUrl
        };

        return View(model);
    }

    [AllowAnonymous]
    [FeatureToggleFilter(FeatureToggleKey.EnableMfa)]
    [OutputCache(NoStore = true, Duration = 0)]
    [RedirectAuthenticatedToHomeActionFilter]
    public ActionResult ValidateMfa()
    {
        // Reads the client and user ids that the earlier AuthenticateUser call left in the session
        // before it threw MultiFactorAuthenticationRequiredException.
        var user = DataContext.System.GetUser(Session.ClientId, Session.User.Id);
        var model = new ValidateMfaModel { Email = user.Email };
        return View(model);
    }

    [HttpPost]
    [AllowAnonymous]
    [EnableThrottling]
    [FeatureToggleFilter(FeatureToggleKey.EnableMfa)]
    [RedirectAuthenticatedToHomeActionFilter]
    public ActionResult ValidateMfa(ValidateMfaModel model)
    {
        // A correct, unexpired code is deleted, and login is then completed by running
        // AuthenticateUser again with the user's decrypted stored password, the session tenant and
        // RememberMe. A wrong or expired code falls through to the lockout checks instead.
        if (ModelState.IsValid)
        {
            try
            {
                var clientId = Session.ClientId;
                var tenant = Session.CommandCenterUser.Context;
                var user = DataContext.System.GetUser(clientId, Session.User.Id);
                var client = DataContext.System.GetClient(clientId); //used to get MfaTokenLifespanMinutes
                model.Email = user.Email;
                var tokenEncryptionOn = DataContext.Current.Configuration.GetClientSetting<bool>(nameof(FeatureToggleKey.IsLoginHandledByExternalProvider));
                // When the client setting IsLoginHandledByExternalProvider is true, the stored
                // code is compared as it is; otherwise it is decrypted first.
                var mfaCode = tokenEncryptionOn ? user.MfaCode : Encrypter.Decrypt(user.MfaCode);
                // This starts at DateTime.MinValue, so with no recorded generation time the expiry
                // test below fails and no code is accepted.
                DateTime generationTime = new DateTime();
                if (user.MfaCodeGenerationTime.HasValue)
                {
                    // The lifespan is 10 minutes unless the client sets its own. Example: a code
                    // generated at 12:00 UTC with no client value expires at 12:10, and a
                    // submission at exactly 12:10 still passes because the test uses <=.
                    var mfaLifespanDefault = 10;
                    if(client.MfaTokenLifespanMinutes.HasValue) mfaLifespanDefault = client.MfaTokenLifespanMinutes.Value;
                    generationTime = user.MfaCodeGenerationTime.Value.AddMinutes(mfaLifespanDefault);
                }

                // The submitted MfaCode is joined with no separator before an ordinal,
                // case-sensitive comparison against the stored code.
                if (mfaCode.Equals(string.Join("", model.MfaCode)) && DateTime.UtcNow <= generationTime)
                {
                    Logger.Info($"User {user.UserName} has validated and consumed his MFA token");
                    // The code is removed before login completes, so the same code cannot be used
                    // twice.
                    DataContext.System.RemoveMfaCode(user.Id, clientId);

                    var userLogin = LoginManager.AuthenticateUser(user.UserName, Encrypter.Decrypt(user.Password), tenant, ControllerContext, false, null, true, model.RememberMe);
                    return userLogin;
                }

                // These checks may throw LockedOutException, which is caught below. If neither
                // throws, the view is redisplayed with no error added.
                var userEntity = DataContext.Get(clientId).User.GetUserEntity(user.Id);
                DataContext.System.CheckLockedOutPeriodExpired(user.UserName, tenant, client, userEntity, user);
                DataContext.System.CheckLockedOutPolicy(user.UserName, false, client, user, client.LockedOutPeriod);

            }
            catch(LockedOutException ex)
            {
                Logger.Info($"Locked out exception for {ex.Username} with message: {ex.Message}");
                ModelState.AddModelError(string.Empty, ex.Message);
            }
            catch (InvalidLoginException ex)
            {
                Logger.Error(ex, $"{ErrorMessages.InvalidMfa} for user {ex.Username}");
                ModelState.AddModelError(string.Empty, $"{ErrorMessages.InvalidMfa}");
            }
            catch (Exception ex)
            {
                Logger.Error(ex, ex.Message);
                ModelState.AddModelError(string.Empty, $"{ErrorMessages.InvalidMfa}");
            }
        }

        return View(model);
    }

    /// <summary>
    /// This action returns nothing and is also called from the EmailRegistration POST. No email is
    /// sent unless the user exists and has a client id.
    /// </summary>
    [AllowAnonymous]
    [FeatureToggleFilter(FeatureToggleKey.EnableMfa)]
    public void ResendMfaCode()
    {
        var user = DataContext.System.GetUser(Session.ClientId, Session.User.Id);
        if (user != null && user.ClientId != null)
        {
            LoginManager.SendNewMfaCodeEmail(user.ClientId.Value, user.Id, user.Email, user.UserName);
        }
    }

    [AllowAnonymous]
    [FeatureToggleFilter(FeatureToggleKey.EnableMfa)]
    [OutputCache(NoStore = true, Duration = 0)]
    [RedirectAuthenticatedToHomeActionFilter]
    public ActionResult EmailRegistration()
    {
        // As with ResetPassword, a registration already completed in this session leads to log-off
        // rather than the form.
        if (Session.Login.HasRegisterEmail)
        {
            return LoginManager.LogOff(ControllerContext);
        }

        var model = new EmailRegistrationModel();        
        return View(model);
    }

    [HttpPost]
    [AllowAnonymous]
    [FeatureToggleFilter(FeatureToggleKey.EnableMfa)]
    [RedirectAuthenticatedToHomeActionFilter]
    public ActionResult EmailRegistration(EmailRegistrationModel model)
    {
        if (ModelState.IsValid)
        {
            // The email must be saved first, because ResendMfaCode reads the user's email back
            // from the database. The flag is set afterwards, so a later GET logs off while the
            // user goes on to enter the code.
            DataContext.Current.User.UpdateUserEmail(Session.User.Id, model.Email, Session.User.Id);
            ResendMfaCode();        
            Session.Login.HasRegisterEmail = true;
            return RedirectToAction("ValidateMfa");
        }

        // If we got this far, something failed, redisplay form
        return View(model);
    }
    
    [HttpPost]
    [AllowAnonymous]
    [EnableThrottling]
    [RedirectAuthenticatedToHomeActionFilter]
    public ActionResult ResetPassword(ResetPasswordModel model)
    {
        // ValidateModel adds its own errors to ModelState, so it must run before IsValid is read.
        model.ValidateModel(ModelState);
        if (ModelState.IsValid)
        {
            try
            {
                DataContext.System.ResetUserPassword(model.UserName, model.Context, model.CurrentPassword,
                    model.Password);
                // The flag is set before either exit, so revisiting the GET page after a
                // successful reset logs off.
                Session.Login.HasResetPassword = true;
                
                // Only a local return URL is followed. Otherwise the user is logged in with the
                // new password, and that login can still lead to MFA or email registration.
                if (!string.IsNullOrEmpty(model.ReturnUrl) && Url.IsLocalUrl(model.ReturnUrl))
                {
                    return Redirect(model.ReturnUrl);
                }

                return LoginManager.AuthenticateUser(model.UserName, model.Password, model.Context, ControllerContext, false);
            }
            catch (MultiFactorAuthenticationRequiredException)
            {
                return RedirectToAction("ValidateMfa", "Account");
            }
            catch (EmailRegistrationRequiredException)
            {
                return RedirectToAction("EmailRegistration", "Account");
            }
            catch (Exception ex)
            {
                // Unlike the POST Login action, the exception's own message is shown to the user.
                ModelState.AddModelError("", ex.Message);
            }
        }

        // If we got this far, something failed, redisplay form
        return View(model);
    }

    //
    // GET: /Account/LogOff
    [AllowAnonymous]
    public ActionResult LogOff(string onErrorRedirectUrl = null)
    {
        return LoginManager.LogOff(ControllerContext, onErrorRedirectUrl);
    }

    //
    // GET: /Account/FinalizeLogOff
    [AllowAnonymous] public ActionResult FinalizeLogOff()
    {
        return LoginManager.FinalizeLogOff(ControllerContext);
    }

    /// <summary>
    /// The partial is loaded from another page, so the language comes from the lang parameter of
    /// the referring URL. With no referrer, lang is null.
    /// </summary>
    [AllowAnonymous] public ActionResult ForgotPassword()
    {
        var lang = HttpUtility.ParseQueryString(Request.UrlReferrer?.Query ?? string.Empty)["lang"];
        InitializeLanguageFromQueryString(lang);

        return PartialView("_ForgotPasswordPartial");
    }

    [HttpPost]
    [AllowAnonymous]
    public ActionResult ForgotPasswordSubmition(ForgotPasswordModel model)
    {
        // ActionSuccess becomes true only after the token is stored and the email is sent. Either
        // failure shows the same account error.
        model.ActionSuccess = false;
        if (ModelState.IsValid)
        {
            model.Email = model.Email.Trim();
            // Creates an 8-character token with GenerateRandomKey.
            var token = Helper.GenerateRandomKey(8, true, "");

            if (DataContext.System.PutResetToken(model.Email, token, false))
            {
                //Email reset token to the email address.
                var htmlBody = PasswordResetHelper.RenderTokenEmailHTMLBody(ControllerContext, model.Email, token);

                if (SendEmailForPasswordReset(model.Email, Titles.PasswordResetRequest, htmlBody))
                {
                    model.ActionSuccess = true;
                }
                else
                {
                    ModelState.AddModelError(string.Empty, Resources.ErrorMessages.ErrorWithSpecifiedAccount);
                }
            }
            else
            {
                ModelState.AddModelError(string.Empty, Resources.ErrorMessages.ErrorWithSpecifiedAccount);
            }
        }

        return View(model);
    }

    [HttpGet]
    [AllowAnonymous]
    public ActionResult ForgotPasswordConfirmation(string t = "", string email = "")
    {
        bool actionSuccess = false;

        var newClearPassword = Helper.GenerateRandomKey(8, false, "");
        var newPassword = Encrypter.Encrypt(newClearPassword);
        var emailAddress = (email ?? string.Empty).Trim();

        if (DataContext.System.ResetPassword(emailAddress, t, newPassword))
        {
            var htmlBody = PasswordResetHelper.RenderNewPasswordEmailHTMLBody(ControllerContext, newClearPassword);

            if (SendEmailForPasswordReset(emailAddress, Titles.PasswordResetConfirmation, htmlBody))
            {
                // The token is cleared only after the email goes out, so the link stops working
                // once the new password has been delivered.
                DataContext.System.PutResetToken(emailAddress, null, false);
                Logger.Info($"Password reset successful for Email: \"{emailAddress}\"", source: "ForgotPasswordConfirmation");
                actionSuccess = true;
            }
            else
            {
                ModelState.AddModelError(string.Empty, Resources.ErrorMessages.ErrorWithResetToken);
            }
        }
        else
        {
            Logger.Warning(source: "ForgotPasswordConfirmation", message: $"UserLogin with Email: \"{emailAddress}\" and the given ResetToken not found");
            ModelState.AddModelError(string.Empty, Resources.ErrorMessages.ErrorWithResetToken);
        }

        // The view has no model, so it reads the outcome from ViewData.
        ViewData["actionSuccess"] = actionSuccess;

        return View();
    }

    /// <summary>
    /// Returns true only when SendEmail did not throw. A missing mail configuration or any
    /// exception is logged and gives false.
    /// </summary>
    private bool SendEmailForPasswordReset(string toEmail, string subject, string HTMLBody)
    {
        try
        {
            var clientId = 1;
            // A non-SaaS install uses the outgoing mail configuration of client id 1; SaaS uses
            // the notification configuration.
            var outgoingMailConfiguration = ConfigManager.ApplicationConfig.IsSaaS == false
                ? DataContext.System.GetOutgoingMailConfigurationForClient(clientId)
                : DataContext.System.GetOutgoingMailConfigurationForNotification();

            if (outgoingMailConfiguration == null)
            {
                Logger.Info($"SendEmailForPasswordReset: no outgoing mail configuration has been found. To email: {toEmail}, subject: {subject}");
                return false;
            }

            // The sender address and display name come from application config, with built-in
            // defaults.
            var fromEmail = ConfigManager.ApplicationConfig.GetString("SMTP_SystemMessageSenderEmail", "no-reply@mailer.example");
            var fromDisplayName = ConfigManager.ApplicationConfig.GetString("SMTP_SystemMessageSenderDisplayName", "Survey Mailer");
            var message = new TorriraEmailMessage(new TorriraEmailMessageHeader
            {
                FromEmail = fromEmail,
                FromDisplayName = fromDisplayName,
                ToEmail = toEmail
            }, new TorriraEmailMessageContent
            {
                Subject = subject,
                TextBody = "",
                HtmlBody = HTMLBody
            });

            var sender = new Torrira.EmailManagement.Business.EmailSender(0, outgoingMailConfiguration);
            sender.SendEmail(message);

            return true;
        }
        catch (Exception ex)
        {
            Logger.Error(ex, "SendEmailForPasswordReset error");
        }

        return false;
    }

    [HttpPost]
    [AllowAnonymous]
    [SkipValidateJsonAntiForgeryToken]
    public ActionResult IsClientSaml(string userName)
    {
        // Uses the same rule as the POST Login action: more than one matching client gives the
        // MultiMode redirect. No client gives JSON false; otherwise the JSON tells whether the
        // client uses SAML.
        if (DataContext.System.GetClientsByUserName(userName) is var clients && clients != null && clients.Count() > 1)
        {
            return MultiModeLoginRequiredAction(userName);
        }

        var client = clients?.FirstOrDefault();

        if (client is null)
        {
            return new JsonNetActionResult(false);
        }

        bool isClientSaml = DataContext.Config.IsClientSaml(client?.Id ?? 0);
        if (isClientSaml)
        {
            // A SAML session is started only for SAML clients. SAMLSignOut and Acs later read the
            // user name back from Session.SAML to choose the client's options.
            LoginManager.InitializeSAMLSession(ControllerContext, userName, client?.Name);
        }

        return new JsonNetActionResult(isClientSaml);
    }

    /// <summary>
    /// Runs the Sustainsys sign-in command with options built for this user's client. The command
    /// result sets the cookies, with SameSite=None emitted according to the user agent, and is then
    /// turned into an MVC result.
    /// </summary>
    [AllowAnonymous]
    public ActionResult SAMLSignIn(string userName)
    {
        Options options;
        try
        {
            options = GetSamlConfigurationOptions(userName);
        }
        catch (Exception ex)
        {
            Logger.Error(ex, ex.Message);
            // If the options cannot be built, the user returns to login with loginError set, so
            // the form is shown even in SSO-only mode.
            return RedirectToAction(nameof(AccountController.Login), "Account", new { loginError = true });
        }

        var result = CommandFactory
            .GetCommand(CommandFactory.SignInCommandName)
            .Run(Request.ToHttpRequestData(options.SPOptions.ModulePath), options);

        result.ApplyCookies(
        Response,
        options.Notifications.EmitSameSiteNone(Request.UserAgent),
        options.SPOptions.ModulePath);

        return result.ToActionResult();
    }

    [AllowAnonymous]
    public ActionResult SAMLSignOut()
    {
        var userName = Session.SAML.UserName;

        Options options;
        try
        {
            options = GetSamlConfigurationOptions(userName);
        }
        catch (Exception ex)
        {
            Logger.Error(ex, ex.Message);
            return RedirectToAction(nameof(AccountController.Login), "Account", new { loginError = true });
        }

        var result = CommandFactory
            .GetCommand(CommandFactory.LogoutCommandName)
            .Run(Request.ToHttpRequestData(options.SPOptions.ModulePath), options);

        // Unlike sign-in, logout and ACS also apply the result to the session authentication
        // module before the cookies are written.
        result.SignInOrOutSessionAuthenticationModule();

        result.ApplyCookies(
        Response,
        options.Notifications.EmitSameSiteNone(Request.UserAgent),
        options.SPOptions.ModulePath);

        return result.ToActionResult();
    }

    /// <summary>
    /// Receives the identity provider's POST. The SAMLResponse form value is base64-decoded as
    /// UTF-8 and logged at debug level. A decoding error is only logged, and processing continues.
    /// </summary>
    [AllowAnonymous]
    [HttpPost]
    public ActionResult Acs()
    {
        var userName = Session.SAML.UserName;

        Options options;
        try
        {
            options = GetSamlConfigurationOptions(userName);
        }
        catch (Exception ex)
        {
            Logger.Error(ex, ex.Message);
            return RedirectToAction(nameof(AccountController.Login), "Account", new { loginError = true });
        }

        var app = Request.ToHttpRequestData(options.SPOptions.ModulePath);

        if (app.Form.TryGetValue("SAMLResponse", out string base64Xml))
        {
            try
            {
                string rawXml = Encoding.UTF8.GetString(System.Convert.FromBase64String(base64Xml));
                Logger.Debug($"SAML login ACS response payload: {rawXml}");
            }
            catch (Exception ex)
            {
                Logger.Error(ex, ex.Message);
            }
        }

        var result = CommandFactory
        .GetCommand(CommandFactory.AcsCommandName)
        .Run(app, options);

        result.SignInOrOutSessionAuthenticationModule();

        result.ApplyCookies(
        Response,
        options.Notifications.EmitSameSiteNone(Request.UserAgent),
        options.SPOptions.ModulePath);

        return result.ToActionResult();
    }

    [AllowAnonymous]
    public ActionResult SAML()
    {
        try
        {
            // Reached after the SAML module has authenticated the user. Any failure while building
            // the application session leads to log-off.
            return LoginManager.AuthenticateSAML(ControllerContext);
        }
        catch (Exception ex)
        {
            Logger.Error(ex, ex.Message);

            return RedirectToAction(nameof(AccountController.LogOff));
        }
    }

    /// <summary>
    /// Under the class-level Authorize, this returns empty content unless the EnableSAMLDebug app
    /// setting parses as true. It then lists the SAML settings and every claim, with the claim
    /// whose type equals SAMLAttribute shown in bold.
    /// </summary>
    public ActionResult SAMLOutput()
    {
        StringBuilder sb = new StringBuilder();

        if (bool.TryParse(WebConfigurationManager.AppSettings["EnableSAMLDebug"], out bool samlDebug) && samlDebug)
        {
            string SAMLAttribute = ConfigManager.ApplicationConfig.GetString("SAMLAttribute", string.Empty);
            bool isAuthenticated = ControllerContext.HttpContext.User.Identity.IsAuthenticated;

            sb.AppendFormat(@"
                SAMLEnable={0}<br>
                SAMLAttribute={1}<br>
                IsAuth={2}<br>        
                ", ConfigManager.ApplicationConfig.SingleSignOns.HasFlag(SSO.SAML), SAMLAttribute, isAuthenticated);

            if (isAuthenticated)
            {
                var claimsIdentity = System.Web.HttpContext.Current.User.Identity as System.Security.Claims.ClaimsIdentity;
                if (claimsIdentity != null)
                {
                    sb.AppendFormat("Claims length={0}<br>", claimsIdentity.Claims.Count());
                    foreach (var claim in claimsIdentity.Claims)
                    {
                        sb.AppendFormat("{2}CLAIM: '{0}' VALUE: '{1}'{3}<br>", claim.Type, claim.Value,
                            claim.Type.Equals(SAMLAttribute) ? "<b>" : string.Empty,
                            claim.Type.Equals(SAMLAttribute) ? "</b>" : string.Empty);
                    }
                }
                else
                {
                    sb.Append("Error : Current identity is not set as ClaimsIdentity based.");
                }
            }
        }

        return Content(sb.ToString());
    }

    #region Private methods

    /// <summary>
    /// Shared by the POST Login action and IsClientSaml, so both send multi-client users to the
    /// same MultiMode login.
    /// </summary>
    private ActionResult MultiModeLoginRequiredAction(string username)
    {
        return RedirectToAction(nameof(MultiModeController.Login), "MultiMode", new
        {
            context = "Home",
            rememberMe = false,
            userName = username,
            isMultiModeLoginRequired = true
        });
    }

    /// <summary>
    /// When the user name matches no client, an empty ClientSamlConfigDTO is passed, so SAMLHelper
    /// always receives a configuration.
    /// </summary>
    private Options GetSamlConfigurationOptions(string userName)
    {
        var clientId = DataContext.System.GetClientIdByUserName(userName);
        var samlConfig = clientId is not null
            ? DataContext.Config.GetClientSamlConfig(clientId.Value)
            : new Evsano.API.Client.DTO.ClientSamlConfigDTO();

        var serviceProviderConfig = GetServiceProviderSamlConfig();
        return SAMLHelper.GetClientOptions(samlConfig, serviceProviderConfig);
    }

    /// <summary>
    /// The service provider URLs are absolute and use the request's scheme. The audience is the
    /// Account controller's base URL, and the return URL points at SAML().
    /// </summary>
    private Evsano.API.DTO.ServiceProviderSamlConfigDTO GetServiceProviderSamlConfig()
    {
        var modulePath = "Account";
        var audience = Url.Action(string.Empty, modulePath, null, Request.Url.Scheme);
        var returnUrl = Url.Action(nameof(AccountController.SAML), modulePath, null, Request.Url.Scheme);

        return new Evsano.API.DTO.ServiceProviderSamlConfigDTO()
        {
            Audience = audience,
            ModulePath = modulePath,
            ReturnUrl = returnUrl
        };
    }

    #endregion
}
