/*
 * Runs sign-in and sign-out for the multi-mode site. The GET Login either short-circuits to home,
 * JWT-based SSO or SAML, or builds the login form. The POST Login sends SAML clients to
 * SAMLSignIn; other users go through LoginManager.AuthenticateUser, whose exceptions become
 * redirects or model errors. SAMLSignIn, SAMLSignOut and Acs build per-client Sustainsys options
 * from the stored client SAML config plus service-provider URLs derived from this controller, then
 * run the library's commands. SAMLSignIn passes the context to LoginManager.InitializeSAMLSession,
 * while SAMLSignOut and Acs read it back from Session.SAML.Context. The remaining actions return
 * JSON lists for autocomplete fields and manage image categories.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Evsano.API.Client.DTO;
using Evsano.API.DTO;
using Evsano.API.Exceptions;
using Evsano.API.Library;
using Evsano.API.MultiMode.DTO;
using Evsano.API.Projects;
using Evsano.Data;
using A4Survey.Filters;
using A4Survey.Results;
using Evsano.Data.Helpers;
using Evsano.Framework;
using Evsano.Framework.Configuration;
using Evsano.Model;
using Evsano.Model.EvsanoDatabase;
using A4Survey.Helpers;
using A4Survey.Models;
using MvcThrottle;
using Resources;
using Torrira.Diagnostic;
using Formatting = Newtonsoft.Json.Formatting;
using Sustainsys.Saml2.Configuration;

namespace A4Survey.Controllers.Home
{
    [LoginAuthorizationFilter]
    public class MultiModeController : Controller
    {
        /// <summary>
        /// The order of checks decides the outcome. Return-URL handling may log straight into a
        /// single SAML client, then a signed-in user goes home, then an ssot query starts JWT SSO,
        /// and only after that is the form prepared.
        /// </summary>
        [EnableThrottling]
        [AllowAnonymous]
        [OutputCache(NoStore = true, Duration = 0)]
        public ActionResult Login(string c = null, bool loginError = false, string username = "", bool contextIsMissing = false, string onErrorRedirectURL = null)
        {
            // The return URL is HTML-decoded and stored in an HttpOnly cookie, marked Secure when
            // the request came over HTTPS.
            var returnUrl = Request.QueryString["returnurl"];
            if (!string.IsNullOrWhiteSpace(returnUrl))
            {
                Logger.Debug($"Login: We have a return URL: {returnUrl}");
                returnUrl = HttpUtility.HtmlDecode(returnUrl);
                var cookie = new HttpCookie("ReturnUrl")
                {
                    Value = returnUrl,
                    HttpOnly = true,
                    Secure = Request.IsSecureConnection
                };
                Response.Cookies.Add(cookie);
                // Adding the cookie to Request.Cookies as well lets later code in this same
                // request read it; Response.Cookies sends it to the browser.
                Request.Cookies.Add(cookie);

                //make sure we dont have more than one context
                var contexts = MultiModeContext.System.GetContexts().Where(x => x.Name != "System");
                //if we only have 1 context and a return url, set c ourselves; if its client uses SAML, log in with a dummy model
                if (contexts.Count() == 1)
                {
                    // With exactly one context besides "System", its name in lower case becomes c;
                    // for example, a sole context "Main" gives c = "main".
                    c = contexts.FirstOrDefault().Name.ToLower();

                    // The pattern `?.Id is int clientId` is false when GetClient returns null, so
                    // an unknown context skips the SAML check.
                    if (DataContext.System.GetClient(c)?.Id is int clientId && DataContext.Config.IsClientSaml(clientId))
                    {
                        Logger.Debug($"Auto-selecting the only existing context - contexts[0].Name {c}");
                        var samlDummyLogin = new LoginModel
                        {
                            Context = c
                        };

                        // Calls the POST overload directly with only Context set; because the
                        // client is SAML, that overload returns the SAMLSignIn redirect before
                        // credentials are looked at.
                        return Login(samlDummyLogin);
                    }
                }
            }

            // A request that is already authenticated and has a positive session user id goes
            // straight to home.
            if (Request.IsAuthenticated && Session.User != null && Session.User.Id > 0)
            {
                return LoginManager.RedirectToHome(ControllerContext, onErrorRedirectURL);
            }

            if (Request.QueryString.AllKeys.Contains("ssot"))
            {
                var cipherText = HttpUtility.HtmlDecode(Request.QueryString["ssot"]);
                // The HTML-decoded ssot value is passed as cipher text, and LoginManager's result
                // is returned as the response.
                return LoginManager.AuthenticateJwtBasedSso(ControllerContext, cipherText);
            }

            // Reached only by requests that are not signed in and carry no ssot; the session
            // cookie is cleared before the workstation cookie is created from the query string.
            LoginManager.ClearSessionCookie(ControllerContext);
            CreateWorkstationCookieFromQueryString();

            // doit rediriger vers l'action SAML quand SSOONLY
            if (ConfigManager.ApplicationConfig.UseSingleSignOnOnly)
            {
                // In SSO-only mode, a user not yet authenticated goes to the Saml2 SignIn
                // endpoint, and an authenticated one goes to the SAML action, which hands off to
                // LoginManager.AuthenticateSAML.
                if (!ControllerContext.HttpContext.User.Identity.IsAuthenticated)
                {
                    return Redirect("~/Saml2/SignIn");
                }

                return RedirectToAction("SAML");
            }

            InitializeLanguageFromQueryString();


            var model = new LoginModel();

            // Each query flag adds one model-level error; a non-empty onErrorRedirectURL is
            // reported as a session timeout.
            if (!string.IsNullOrEmpty(onErrorRedirectURL))
            {
                ModelState.AddModelError("", ErrorMessages.SessionTimeoutOccured);
            }

            if (loginError)
            {
                ModelState.AddModelError("", ErrorMessages.AccessNotAuthorized);
            }

            if (contextIsMissing)
            {
                ModelState.AddModelError("", ErrorMessages.LoginContextIsMissing);
            }

            // Selector settings are fetched only in multi-mode. A failure adds an error shown on
            // the form rather than failing the page.
            if (ConfigManager.ApplicationConfig.ApplicationMode.HasFlag(ApplicationMode.MultiMode))
            {
                try
                {
                    var systemSettings = MultiModeContext.System.GetSystemSettings();
                    model.IsDisplayLoginMultiContextSelector = systemSettings.DisplayLoginMultiContextSelector;
                    if (systemSettings.DisplayLoginMultiContextSelector)
                    {
                        // Lists every context name, "System" included, unlike the filtered set
                        // used for the return-URL case.
                        model.SetAvailableContexts(MultiModeContext.System.GetContexts().Select(x => x.Name));
                    }
                }
                catch (Exception ex)
                {
                    ModelState.AddModelError("", string.Format(ErrorMessages.UnableToCommunicateWithCCAPI, ex.Message));
                }
            }

            var loginMessage = LoginPageMessageHelper.GetLoginPageMessage(Evsano.Data.Context.Session.Language);

            model.LoginMessageTitle = loginMessage.Title;
            model.LoginMessage = loginMessage.Message;
            // An explicit c takes priority; otherwise the last session context read from the
            // request is prefilled.
            model.Context = string.IsNullOrEmpty(c) ? LoginManager.LastSessionContext(HttpContext.Request) : c;
            model.UserName = username;
            model.OnErrorRedirectURL = onErrorRedirectURL;
            return View(model);
        }

        // POST: /Multimode/Login
        [HttpPost]
        [AllowAnonymous]
        [EnableThrottling]
        [RedirectAuthenticatedToHomeActionFilter]
        public ActionResult Login(LoginModel model)
        {
            Logger.Trace($"MultimodeController.cs- Entering Login function.");
            // The SAML check runs before ModelState validation, so a SAML client is redirected
            // even when the username or password fields fail validation.
            if (DataContext.System.GetClient(model.Context)?.Id is int clientId && DataContext.Config.IsClientSaml(clientId))
            {
                Logger.Trace($"MultimodeController.cs-Login: RedirectToAction SAMLSignIn");
                return RedirectToAction("SAMLSignIn", "MultiMode", new { ReturnUrl = "Home", Context = model.Context });
            }

            if (ModelState.IsValid)
            {
                Logger.Trace($"MultimodeController.cs-Login: ModelState Is Valid");
                // A blank context cannot be authenticated and is reported with the generic
                // invalid-login text.
                if (string.IsNullOrWhiteSpace(model.Context))
                {
                    Logger.Trace($"MultimodeController.cs-Login: Error - Model Contet is null or empty");
                    ModelState.AddModelError("", ErrorMessages.InvalidLogin);
                }
                else
                {
                    // A null password becomes empty before trimming; surrounding spaces are
                    // removed from both values before authentication.
                    model.UserName = model.UserName.Trim();
                    model.Password = (model.Password ?? string.Empty).Trim();
                    try
                    {
                        Logger.Trace($"MultimodeController.cs-Login: Calling LoginManager.AuthenticateUser. UserName: {model.UserName} Context: {model.Context} ControllerContext : {ControllerContext}");
                        // On success, AuthenticateUser's result is returned. The catches below map
                        // an expired password to ResetPassword (carrying its context and
                        // username), required MFA to ValidateMfa, and a missing email to
                        // EmailRegistration.
                        return LoginManager.AuthenticateUser(model.UserName, model.Password, model.Context, ControllerContext);
                    }
                    catch (PasswordExpiredException expiryException)
                    {
                        Logger.Trace($"MultimodeController.cs-Login: PasswordExpiredException");
                        return RedirectToAction("ResetPassword", "Account", new {changePasswordCycle = true, context = expiryException.Context, userName = expiryException.Username});
                    }
                    catch (MultiFactorAuthenticationRequiredException)
                    {
                        Logger.Trace($"MultimodeController.cs-Login: MultiFactorAuthenticationRequiredException");
                        return RedirectToAction("ValidateMfa", "Account");
                    }
                    catch (EmailRegistrationRequiredException)
                    {
                        Logger.Trace($"MultimodeController.cs-Login: EmailRegistrationRequiredException");
                        return RedirectToAction("EmailRegistration", "Account");
                    }
                    catch (LockedOutException ex)
                    {
                        // A lockout shows its own message. Any other exception shows only the
                        // generic InvalidLogin text, while the details go to the log.
                        Logger.Error(ex, ex.Message);
                        ModelState.AddModelError("", ex.Message);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex, ex.Message);
                        ModelState.AddModelError("", ErrorMessages.InvalidLogin);
                    }
                }
            }

            // Context names are reloaded before the form is redisplayed whenever the posted model
            // has the selector flag set.
            if (model.IsDisplayLoginMultiContextSelector)
            {
                model.SetAvailableContexts(MultiModeContext.System.GetContexts().Select(x => x.Name));
            }

            return View(model);
        }

        [AllowAnonymous]
        public ActionResult LogOff(string onErrorRedirectUrl = null)
        {
            return LoginManager.LogOff(ControllerContext, onErrorRedirectUrl);
        }

        [AllowAnonymous]
        public ActionResult FinalizeLogOff()
        {
            return LoginManager.FinalizeLogOff(ControllerContext);
        }

        /// <summary>
        /// Always switches the command-center context fields. If an admin user exists for
        /// contextId, the session client id (0 when the admin has none) and user id become that
        /// admin's, and a non-persistent forms-auth cookie is issued for the admin's user name.
        /// </summary>
        public ActionResult SwitchAccount(string context, int contextId)
        {
            Session.CommandCenterUser.Context = context;
            Session.CommandCenterUser.ContextId = contextId;

            if (DataContext.System.GetCommandCenterAdminUser(contextId) is UserLogin admin)
            {
                Session.ClientId = admin.ClientId ?? 0;
                Session.User.Id = admin.Id;
                System.Web.Security.FormsAuthentication.SetAuthCookie(admin.UserName, false);
            }
            return LoginManager.RedirectToHome(ControllerContext);
        }

        public JsonNetActionResult GetLanguagesForAutoComplete()
        {
            return new JsonNetActionResult(MultiModeContext.System.GetLanguages());
        }

        public JsonNetActionResult GetSqlServersForAutoComplete()
        {
            return new JsonNetActionResult(MultiModeContext.System.GetSqlServers());
        }

        public JsonNetActionResult GetProntoServersForAutoComplete(ModuleType type)
        {
            // Maps the module type to a server abbreviation per the inline legend: Monitor gives
            // 2, Number and Conference give 1, Remote and Scheduler give 0, and any other type
            // keeps the default 2.
            var serverAbreviation = 2; // 0 = remote, 1 = number, 2 = monitoring
            switch (type)
            {
                case ModuleType.Monitor:
                    serverAbreviation = 2;
                    break;
                case ModuleType.Number:
                case ModuleType.Conference:
                    serverAbreviation = 1;
                    break;
                case ModuleType.Remote:
                case ModuleType.Scheduler:
                    serverAbreviation = 0;
                    break;

            }
            return new JsonNetActionResult(MultiModeContext.System.GetProntoServers(serverAbreviation));
        }

        public JsonNetActionResult GetWebServersForAutoComplete()
        {
            return new JsonNetActionResult(MultiModeContext.System.GetWebServers());
        }

        public JsonNetActionResult GetNumberServersForAutoComplete()
        {
            return new JsonNetActionResult(MultiModeContext.System.GetNumberServers());
        }

        public JsonNetActionResult GetIvrmmServersForAutoComplete()
        {
            return new JsonNetActionResult(MultiModeContext.System.GetIvrmmServers());
        }

        public JsonNetActionResult GetIvrScriptsForAutoComplete(int prontoId)
        {
            return new JsonNetActionResult(MultiModeContext.System.GetIvrScripts(prontoId));
        }

        public JsonNetActionResult GetMonitoringModulesForAutoComplete(int prontoId)
        {
            return new JsonNetActionResult(MultiModeContext.Current.Settings.GetProntoSystemModules(8, prontoId));
        }

        public JsonNetActionResult GetRemoteModulesForAutoComplete(int prontoId)
        {
            return new JsonNetActionResult(MultiModeContext.Current.Settings.GetProntoSystemModules(5, prontoId));
        }

        /// <summary>
        /// Answers false for an unknown context and otherwise the client's SAML flag as JSON,
        /// letting the login page check a context before posting.
        /// </summary>
        [HttpPost]
        [AllowAnonymous]
        [SkipValidateJsonAntiForgeryToken]
        public ActionResult IsContextSaml(string context)
        {
            var client = DataContext.System.GetClient(context);
            if (client == null)
            {
                return new JsonNetActionResult(false);
            }
            return new JsonNetActionResult(DataContext.Config.IsClientSaml(client.Id));
        }

        [AllowAnonymous]
        public ActionResult SAMLSignIn(string context)
        {
            Options clientOptions;

            try
            {
                // Any failure while building options redirects to Login with loginError, which
                // shows the AccessNotAuthorized message.
                clientOptions = GetSamlConfigurationOptions(context);
            }
            catch (Exception e)
            {
                Logger.Error(e, e.Message);
                return RedirectToAction("Login", "MultiMode", new { loginError = true });
            }

            // The context is handed to the session setup before the SignIn command runs; returnUrl
            // is passed as null.
            LoginManager.InitializeSAMLSession(ControllerContext, returnUrl: null, context: context);

            // The request is wrapped with ModulePath so the library resolves its endpoints under
            // MultiMode; the command result carries the redirect and any cookies.
            var signInCommandResult = CommandFactory.GetCommand("SignIn").Run(Request.ToHttpRequestData(clientOptions.SPOptions.ModulePath), clientOptions);

            // Cookies are written with SameSite=None only when the options' notification approves
            // it for this user agent.
            signInCommandResult.ApplyCookies(Response, clientOptions.Notifications.EmitSameSiteNone.Invoke(Request.UserAgent), clientOptions.SPOptions.ModulePath);

            return signInCommandResult.ToActionResult();
        }

        [AllowAnonymous]
        public ActionResult SAMLSignOut()
        {
            // The context comes from the session, not a parameter, so it must already have been
            // stored there.
            var context = Session.SAML.Context;
            Options clientOptions;

            try
            {
                clientOptions = GetSamlConfigurationOptions(context);
            }
            catch (Exception e)
            {
                Logger.Error(e, e.Message);
                return RedirectToAction("Login", "MultiMode", new { loginError = true });
            }

            var logoutCommandResult = CommandFactory.GetCommand("Logout").Run(Request.ToHttpRequestData(clientOptions.SPOptions.ModulePath), clientOptions);

            // Updates the session authentication module's sign-in state according to the command
            // result before the cookies are written.
            logoutCommandResult.SignInOrOutSessionAuthenticationModule();

            logoutCommandResult.ApplyCookies(Response, clientOptions.Notifications.EmitSameSiteNone.Invoke(Request.UserAgent), clientOptions.SPOptions.ModulePath);

            //To redirect to login page when the user is logged with Session/SAML and he's logged out by another device
            LoginManager.SetLastSessionIsMultiMode(Request, Response,true);
            return logoutCommandResult.ToActionResult();
        }


        [HttpPost]
        [AllowAnonymous]
        public ActionResult Acs()
        {
            var context = Session.SAML.Context;
            Options clientOptions;
            try
            {
                clientOptions = GetSamlConfigurationOptions(context);
            }
            catch (Exception e)
            {
                Logger.Error(e, e.Message);
                return RedirectToAction("Login", "MultiMode", new { loginError = true });
            }

            // Log SAML response payload for debugging ACS failures
            if (Request.ToHttpRequestData(clientOptions.SPOptions.ModulePath).Form.TryGetValue("SAMLResponse", out var samlResponseValue))
            {
                try
                {
                    // Convert.FromBase64String throws FormatException on malformed input; it is
                    // caught and logged, so the Acs command below still runs.
                    var decoded = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(samlResponseValue));
                    Logger.Debug($"SAML login ACS response payload: {decoded}");
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, ex.Message);
                }
            }

            // The Acs command processes the posted SAML response, and its result drives the
            // session sign-in, cookies and redirect.
            var acsCommandResult = CommandFactory.GetCommand("Acs").Run(Request.ToHttpRequestData(clientOptions.SPOptions.ModulePath), clientOptions);

            acsCommandResult.SignInOrOutSessionAuthenticationModule();

            acsCommandResult.ApplyCookies(Response, clientOptions.Notifications.EmitSameSiteNone.Invoke(Request.UserAgent), clientOptions.SPOptions.ModulePath);

            return acsCommandResult.ToActionResult();
        }

        [AllowAnonymous]
        public ActionResult SAML()
        {
            try
            {
                // Any exception from AuthenticateSAML sends the user to LogOff rather than showing
                // an error.
                return LoginManager.AuthenticateSAML(ControllerContext);
            }
            catch (Exception e)
            {
                Logger.Error(e, e.Message);
                return RedirectToAction("LogOff");
            }
        }

        private Options GetSamlConfigurationOptions(string context)
        {
            // An unknown context yields an empty ClientSamlConfigDTO, and the options are built
            // from it together with the service-provider settings.
            var clientSamlConfigDTO = DataContext.System.GetClient(context)?.Id is int clientId ? DataContext.Config.GetClientSamlConfig(clientId) : new ClientSamlConfigDTO();
            var spSamlConfigDTO = GetServiceProviderSamlConfig();

            return SAMLHelper.GetClientOptions(clientSamlConfigDTO, spSamlConfigDTO);
        }

        private ServiceProviderSamlConfigDTO GetServiceProviderSamlConfig()
        {
            const string MODULE_PATH = "MultiMode";

            // Audience is the absolute MultiMode controller URL with an empty action name, and
            // ReturnUrl is the SAML action's absolute URL, both using the request's scheme.
            var audience = Url.Action(string.Empty, MODULE_PATH, null, Request.Url.Scheme);
            var returnUrl = Url.Action(nameof(SAML), MODULE_PATH, null, Request.Url.Scheme);

            return new ServiceProviderSamlConfigDTO
            {
                Audience = audience,
                ModulePath = MODULE_PATH,
                ReturnUrl = returnUrl
            };
        }

        #region MyMedia

        public JsonNetActionResult GetImageCategories()
        {
            // Categories are sorted by name before being serialized.
            return new JsonNetActionResult(MultiModeContext.Current.Media.GetImageCategories().OrderBy(x=> x.Name));
        }

        public JsonNetActionResult DeleteExternalImageCategory(int imageId)
        {
            MultiModeContext.Current.Media.DeleteImageCategory(imageId);
            // Reports success whenever DeleteImageCategory returns without throwing.
            return new JsonNetActionResult(new { success = true });
        }

        public ActionResult EditCategory()
        {
            var model = new MediaCategoryModel();
            return View(model);
        }

        [HttpPost]
        public ActionResult EditCategory(MediaCategoryModel model)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    // Only Id 0 adds a category; a non-zero Id changes nothing but still closes
                    // the dialog.
                    if (model.Id == 0)
                    {
                        MultiModeContext.Current.Media.AddImageCategory(model.Name);
                    }
                    ViewBag.CloseDialog = true;
                }
                catch (Exception)
                {
                    // Every exception from adding is shown as a duplicate-name error on the Name
                    // field.
                    ModelState.AddModelError("Name", ErrorMessages.DuplicateName);
                }
            }
            return View("EditCategory", model);
        }
        #endregion
    }
}
