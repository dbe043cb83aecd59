/*
 * Runs the web login and logout flow for an MVC application. Password, SAML and JWT single sign-on
 * logins all end in AuthenticateUser, which has the data layer verify credentials, fills the
 * custom session through InitializeUserSession, may demand a second factor, sets the forms
 * authentication cookie and picks a landing route in RedirectToHome. Logout starts in LogOff,
 * which may go through a SAML sign-out route before FinalizeLogOff abandons the session and
 * redirects. State travels between requests in the custom session and in cookies: forms auth,
 * last-session mode, a remember-MFA token, and ReturnUrl and LogoutReturnUrl redirect targets
 * checked by IsUrlWhitelisted.
 */
using Evsano.API;
using Evsano.API.Client;
using Evsano.API.Client.DTO;
using Evsano.API.DTO;
using Evsano.API.Enums;
using Evsano.API.Enums.Security;
using Evsano.API.Exceptions;
using Evsano.API.Panel;
using Evsano.Data;
using Evsano.Framework;
using Evsano.Framework.Configuration;
using Evsano.Framework.Interfaces;
using Evsano.Framework.Utilities;
using Evsano.Framework.StateManagement;
using Evsano.Model.EvsanoDatabase;
using Evsano.Resources;
using JWT;
using JWT.Algorithms;
using JWT.Builder;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Timers;
using System.Security.Cryptography;
using System.Security.Claims;
using System.Threading;
using System.Globalization;
using System.Web;
using System.Web.Configuration;
using System.Web.Mvc;
using System.Web.Security;
using System.Web.Routing;
using System.IO;
using Torrira.Diagnostic;
using Torrira.EmailManagement.Business;


namespace A4Survey
{
    /// <summary>
    /// Holds no instance state; whatever must survive between requests lives in the custom session
    /// object or in cookies, so every method receives the controller or HTTP context it acts on.
    /// </summary>
    public static class LoginManager
    {
        /// <summary>
        /// Sub-key inside the last-session cookie under which the multimode flag is stored as the
        /// text of a bool ("True" or "False"), written by SetLastSessionIsMultiMode and parsed by
        /// LastSessionWasMultimode.
        /// </summary>
        private const string MULTIMODE_PARAM_NAME = "IsMultiMode";
        /// <summary>
        /// Name of the last-session cookie; SetLastSessionIsMultiMode writes it, and
        /// LastSessionWasMultimode and LastSessionContext read it.
        /// </summary>
        public const string TorriraSP_InfoCookieName = "MelviVioPlatform_LastSession";
        public const string TorriraSP_WorkStationId = "MelviVioPlatform_WorkStationId";
        /// <summary>
        /// Name of the cookie carrying the remember-MFA token in the form
        /// "selector.base64validator", written by SetRememberMfaCookie and parsed by
        /// ValidateRememberMfaCookie.
        /// </summary>
        public const string TorriraSP_RememberMfaCookieName = "MelviVioPlatform_RememberMfa";

        #region Login/Logoff

        /// <summary>
        /// Common end point for all login kinds. A rejected login is access-logged; SAML callers
        /// then get a logoff result, while other callers get the session abandoned and the original
        /// exception rethrown. A successful login initializes the session, runs the MFA check for
        /// non-SAML logins that have not yet passed a second factor, issues the forms cookie,
        /// optionally remembers MFA, records the multimode flag and sends license notifications
        /// before redirecting home. JWT logins pass a null password together with the decoded SSO
        /// payload.
        /// </summary>
        public static ActionResult AuthenticateUser(string userName, string password, string context, ControllerContext controllerContext, bool samlAuthentication, SSOLoginDTO ssoLoginDto = null, bool mfaAuthenticated = false, bool rememberMfa = false)
        {
            Logger.Trace("LoginManager.cs- Entering AuthenticateUser function.");
            StateManagement.Session session = controllerContext.Controller.GetContext().Session;
            UserLoginDTO userLoginInfo;

            try
            {
                Logger.Trace("LoginManager.cs - AuthenticateUser : Calling DataContext.System.AuthenticateUser.");
                // The data layer both checks the credentials and receives the SAML, SSO and MFA
                // inputs; a rejection arrives as an exception caught below.
                userLoginInfo = Evsano.Data.DataContext.System.AuthenticateUser(userName, password, context, samlAuthentication, ssoLoginDto, mfaAuthenticated);
                Logger.Trace("LoginManager.cs - AuthenticateUser : Login Successful");
                // A user without a client is logged with client id 0 through GetValueOrDefault.
                Logger.CreateAccessLog(new LoginSuccessfulLog(userName, context, userLoginInfo.Id, userLoginInfo.ClientId.GetValueOrDefault()));
            }
            catch (Exception ex)
            {
                Logger.Trace("LoginManager.cs - AuthenticateUser : Login Failed");
                Logger.CreateAccessLog(new LoginFailedLog(userName, context, ex.Message));
                // For SAML the failure becomes a logoff redirect instead of an error page; form
                // logins use a bare throw so the caller sees the original exception and stack
                // trace.
                if (samlAuthentication)
                {
                    return LogOff(controllerContext);
                }
                else
                {
                    AbandonSession(controllerContext);
                    throw;
                }
            }

            if (userLoginInfo != null)
            {
                bool initSuccess = InitializeUserSession(userLoginInfo, session);

                if (initSuccess)
                {
                    session.IsSAML = samlAuthentication;
                    // AuthenticateMfa reports a needed second factor by throwing, which happens
                    // after the session is filled but before FormsAuthentication.SetAuthCookie, so
                    // the browser is not yet forms-authenticated when the code prompt appears.
                    if (!mfaAuthenticated && !samlAuthentication)
                    {
                        Logger.Trace("LoginManager.cs - AuthenticateUser : AuthenticateMfa");
                        AuthenticateMfa(controllerContext.HttpContext.Request, userLoginInfo);
                    }
                    Logger.Trace("LoginManager.cs - AuthenticateUser : FormsAuthentication.SetAuthCookie");
                    // The false argument makes the forms cookie non-persistent, so it lasts only
                    // for the browser session.
                    FormsAuthentication.SetAuthCookie(userLoginInfo.UserName, false);

                    if (rememberMfa)
                    {
                        Logger.Trace("LoginManager.cs - AuthenticateUser : SetRememberMfaCookie");
                        // A new remember-MFA token is created on each login where rememberMfa is
                        // set.
                        SetRememberMfaCookie(controllerContext.HttpContext.Response, userLoginInfo.Id);
                    }

                    Logger.Trace("LoginManager.cs - AuthenticateUser : SetLastSessionIsMultiMode");
                    // The multimode flag stored in the cookie is simply whether the login carries
                    // a command center id.
                    SetLastSessionIsMultiMode(controllerContext.HttpContext.Request, controllerContext.HttpContext.Response, userLoginInfo.CommandCenterId.HasValue);
                    Logger.Trace("LoginManager.cs - AuthenticateUser : InitializeNotifications");
                    InitializeNotifications(userLoginInfo);
                    // Request.Params searches query string, form, cookies and server variables;
                    // the value only matters if RedirectToHome falls through to LogOff under the
                    // OnlyLoginEnabled setting.
                    string redirectURL = controllerContext.RequestContext.HttpContext.Request.Params.Get("OnErrorRedirectUrl");
                    Logger.Trace("LoginManager.cs - AuthenticateUser : RedirectToHome");
                    return RedirectToHome(controllerContext, redirectURL);
                }
            }

            // Reached when the data layer returned null or InitializeUserSession returned false,
            // for instance a multimode user without any permissions.
            Logger.Trace("LoginManager.cs - AuthenticateUser : LogOff(controllerContext) and throw exception");
            LogOff(controllerContext);
            throw new Exception();
        }

        /// <summary>
        /// Ends the ASP.NET session and then blanks the session id cookie; used on failed logins,
        /// failed SSO and final logoff.
        /// </summary>
        public static void AbandonSession(ControllerContext controllerContext)
        {
            controllerContext.HttpContext.Session.Abandon();
            ClearSessionCookie(controllerContext);
        }

        /// <summary>
        /// Reads the cookie name from the sessionState configuration section so a custom cookie
        /// name is honoured. Work is done only when the browser actually sent that cookie: the
        /// session is abandoned, forms authentication is signed out, and the cookie is sent back
        /// with an empty value so the old session id is replaced.
        /// </summary>
        internal static void ClearSessionCookie(ControllerContext controllerContext)
        {
            var request = controllerContext.RequestContext.HttpContext.Request;
            var response = controllerContext.RequestContext.HttpContext.Response;

            var sessionStateConfiguration =
            (System.Web.Configuration.SessionStateSection)System.Configuration.ConfigurationManager.GetSection("system.web/sessionState");

            HttpCookie sessionCookie = request.Cookies[sessionStateConfiguration.CookieName];
            if (sessionCookie != null)
            {
                controllerContext.HttpContext.Session.Abandon();
                FormsAuthentication.SignOut();
                sessionCookie.Value = string.Empty;
                sessionCookie.Expires = DateTime.MinValue;
                response.Cookies.Add(sessionCookie);
            }

        }

        /// <summary>
        /// Saves the SAML user name and context in the custom session before the identity provider
        /// round trip; in SaaS mode AuthenticateSAML reads them back to find which claims to use.
        /// Both default to null.
        /// </summary>
        public static void InitializeSAMLSession(ControllerContext controllerContext, string userName = null, string context = null)
        {
            StateManagement.Session session = controllerContext.Controller.GetContext().Session;
            session.SAML.UserName = userName;
            session.SAML.Context = context;
        }

        /// <summary>
        /// Runs after the SAML middleware has authenticated the request identity. It needs an
        /// authenticated identity and the SAML flag in the single sign-on settings. SaaS installs
        /// take the user-name and context claim types from the client's SAML configuration, found
        /// through the names saved by InitializeSAMLSession; other installs read them from
        /// application config. When the user-name claim is found the login continues through
        /// AuthenticateUser; otherwise, or on any exception, the result is a redirect to the
        /// current controller's LogOff action.
        /// </summary>
        public static ActionResult AuthenticateSAML(ControllerContext controllerContext)
        {
            string samlUserNameAttribute;
            string samlContextAttribute;
            var httpContext = controllerContext.HttpContext;
            var isSamlAllowed = ConfigManager.ApplicationConfig.SingleSignOns.HasFlag(SSO.SAML);
            Logger.Debug(String.Format("SAML login isSamlAllowed: {0}", isSamlAllowed));
            string controllerName = controllerContext.RouteData.Values["controller"].ToString();
            // Built from the current route, so controller "Account" gives "~/Account/LogOff".
            string logOffURL = "~/" + controllerName + "/LogOff";

            if (!httpContext.User.Identity.IsAuthenticated || !isSamlAllowed)
            {
                Logger.Debug("SAML login: either context user identity is not authenticated or SAML is not allowed.");
                return new RedirectResult(logOffURL);
            }

            if (ConfigManager.ApplicationConfig.IsSaaS)
            {
                StateManagement.Session session = controllerContext.Controller.GetContext().Session;
                string samlContext = session.SAML.Context;
                string samlUserName = session.SAML.UserName;
                Logger.Debug("SAML context from session: " + samlContext);
                Logger.Debug("SAML login username from session: " + samlUserName);
                // The client is located from the context and user name saved in the session before
                // the SAML round trip.
                int? AzureClientId = Evsano.Data.DataContext.System.GetClientId(samlContext, samlUserName);
                Logger.Debug(String.Format("SAML login cientId: {0}", AzureClientId));
                var clientSamlConfig = Evsano.Data.DataContext.Config.GetClientSamlConfig((int)AzureClientId);
                samlUserNameAttribute = clientSamlConfig.UserIdAttribute;
                samlContextAttribute = clientSamlConfig.ContextAttribute;
            }
            else
            {
                // An empty default makes the claim search below skip entirely, which ends in the
                // logoff redirect.
                samlUserNameAttribute = ConfigManager.ApplicationConfig.GetString("SAMLAttribute", string.Empty);
                samlContextAttribute = ConfigManager.ApplicationConfig.GetString("SAMLAttributeContext", string.Empty);
            }

            Logger.Debug("SAML SAMLAttribute from config: " + samlUserNameAttribute);
            Logger.Debug("SAML SAMLAttributeContext from config: " + samlContextAttribute);

            try
            {
                if (!String.IsNullOrEmpty(samlUserNameAttribute))
                {
                    ClaimsIdentity claimsIdentity = httpContext.User.Identity as ClaimsIdentity;
                    if (claimsIdentity != null && claimsIdentity.Claims != null)
                    {
                        // Every received claim is written to the debug log, which helps when the
                        // configured claim type does not match.
                        foreach (var x in claimsIdentity.Claims)
                        {
                            Logger.Debug("SAML claim: " + x.Type + ", " + x.Value);
                        }

                        // string.Equals here is an exact, case-sensitive comparison of claim
                        // types, and the first matching claim wins.
                        var claim = claimsIdentity.Claims.FirstOrDefault(x => x.Type.Equals(samlUserNameAttribute));
                        if (claim != null)
                        {
                            string userName = claim.Value;
                            var contextClaim = claimsIdentity.Claims.FirstOrDefault(x => x.Type.Equals(samlContextAttribute));
                            // A missing context claim is passed on as an empty context.
                            string samlContextAttributeValue = contextClaim != null ? contextClaim.Value : string.Empty;
                            // SAML users type no password, so the data layer's generated SSO
                            // password for that user name is passed along with samlAuthentication
                            // set to true.
                            return AuthenticateUser(userName, Evsano.Data.DataContext.System.GenerateSSOPassword(userName), samlContextAttributeValue, controllerContext, true);
                        }
                        else
                        {
                            Logger.Debug("SAML login: could not find " + samlUserNameAttribute + " in claims.");
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any exception in the claim handling abandons the session and falls through to
                // the logoff redirect below.
                AbandonSession(controllerContext);
            }
            return new RedirectResult(logOffURL);
        }

        /// <summary>
        /// A return URL from the returnurl query parameter that passes IsUrlWhitelisted is saved in
        /// an HttpOnly LogoutReturnUrl cookie, Secure when the request is HTTPS, for FinalizeLogOff
        /// to use. Single-sign-on-only installs redirect to Saml2/Logout, SaaS sessions that came
        /// through SAML go to the SAMLSignOut action, and both hand back to FinalizeLogOff
        /// afterwards; every other session is finalized at once in this request.
        /// </summary>
        public static ActionResult LogOff(ControllerContext controllerContext, string onErrorRedirectUrl = null)
        {
            StateManagement.Session session = controllerContext.Controller.GetContext().Session;
            Logger.Info("User {0} logged off", null, null, session.User.Name);
            string returnUrl = controllerContext.HttpContext.Request.QueryString["returnurl"];
            if (!string.IsNullOrWhiteSpace(returnUrl) && IsUrlWhitelisted(controllerContext, returnUrl))
            {
                Logger.Debug("Logout: We have a return URL: " + returnUrl);

                HttpCookie returnCookie = new HttpCookie("LogoutReturnUrl", returnUrl);
                returnCookie.HttpOnly = true;
                returnCookie.Secure = controllerContext.HttpContext.Request.IsSecureConnection;
                controllerContext.HttpContext.Response.Cookies.Add(returnCookie);
                // Adding the cookie to the request collection as well lets a FinalizeLogOff call
                // in this same request read it without a round trip.
                controllerContext.HttpContext.Request.Cookies.Add(returnCookie);
            }

            string controllerName = controllerContext.RouteData.Values["controller"].ToString();

            // single SAML login
            if (ConfigManager.ApplicationConfig.UseSingleSignOnOnly)
            {
                // redirect to Saml2/Logout
                return new RedirectResult("~/Saml2/Logout?ReturnUrl=" + Uri.EscapeDataString("~/" + controllerName + "/FinalizeLogOff"));
            }
            else if (ConfigManager.ApplicationConfig.IsSaaS && !string.IsNullOrEmpty(session.SAML?.UserName ?? session.SAML?.Context))
            {
                // When SAML.UserName is non-null only it is tested; Context is checked only when
                // UserName is null. The returnUrl route value brings the SAML sign-out back to
                // FinalizeLogOff of the same controller.
                return new RedirectToRouteResult(new RouteValueDictionary{{"area", "Home"},{"controller", controllerName},{"action", "SAMLSignOut" },{"returnUrl", "~/" + controllerName + "/FinalizeLogOff"}});
            }

            // non saml login
            return FinalizeLogOff(controllerContext, onErrorRedirectUrl);
        }

        /// <summary>
        /// Copies the login result into the custom session. Users with a client also get language,
        /// thread culture, time zone, a default panel and integration ids. Returns false only for a
        /// null login or for a non-system-administrator multimode user whose
        /// InitializeMultiModeSession fails; otherwise true.
        /// </summary>
        public static bool InitializeUserSession(UserLoginDTO loginInfo, StateManagement.Session session)
        {
            bool initSuccess = false;
            if (loginInfo != null)
            {
                session.User.Id = loginInfo.Id;
                session.User.Name = loginInfo.UserName;
                // Panel and portal ids are reset to 0 so values left from an earlier login in the
                // same session are not reused.
                session.PanelId = 0;

                session.Portal.Id = 0;
                session.Portal.UserId = 0;

                if (loginInfo.ClientId.HasValue)
                {
                    DataContext dataContext = DataContext.Get(loginInfo.ClientId .Value);
                    session.ClientId = loginInfo.ClientId.Value;
                    // Language defaults to "en" and is lower-cased, so "DE-de" is stored as
                    // "de-de".
                    session.Language = (loginInfo.Language ?? "en").ToLower();
                    InitializeLanguage(session.Language);
                    // An empty time zone name falls back to the server's local zone; an unknown id
                    // makes FindSystemTimeZoneById throw TimeZoneNotFoundException out of this
                    // method.
                    session.TimeZone = string.IsNullOrEmpty(loginInfo.TimeZoneName) ? TimeZoneInfo.Local : TimeZoneInfo.FindSystemTimeZoneById(loginInfo.TimeZoneName);

                    // The saved panel is used only when the user may view panels and the panel
                    // loads; a null panel or an exception from Get leaves PanelId at 0.
                    if (dataContext.Security.HasPermission(Evsano.API.Enums.Security.Features.ViewPanel, loginInfo.Id))
                    {
                        PanelUserConfiguration puc = dataContext.Configuration.LoadPanelUserConfiguration(loginInfo.Id);
                        try
                        {
                            Evsano.Model.Panel.Panel panel = dataContext.Panel.Get(puc.PanelId);
                            if (panel != null)
                            {
                                session.PanelId = puc.PanelId;
                            }
                        }
                        catch (Exception)
                        { }
                    }

                    // The integration account and user ids are copied only when the client has an
                    // account id and ValidateIntegration succeeds.
                    Client c = Evsano.Data.DataContext.System.GetClient(loginInfo.ClientId.Value, false);
                    if (!string.IsNullOrWhiteSpace(c.MarketSightId))
                    {
                        if (dataContext.MarketSight.ValidateIntegration())
                        {
                            session.MarketSight.AccountId = c.MarketSightId;
                            session.MarketSight.UserId = loginInfo.MarketSightId;
                        }
                    }
                }

                initSuccess = true;

                // System administrators skip the permission cache reset and the multimode setup,
                // and ApplicationMode is not assigned here for them.
                if (!Evsano.Data.DataContext.System.IsUserSystemAdministrator(loginInfo.UserName))
                {
                    // Dropping the cached permissions makes the new login load them again for this
                    // user and command center id.
                    PermissionCache.ClearUserPermissions(loginInfo.Id, loginInfo.CommandCenterId.GetValueOrDefault());
                    session.ApplicationMode = Evsano.Data.DataContext.System.GetApplicationMode(loginInfo.ClientId);

                    // HasFlag means a session whose mode combines multimode with other flags also
                    // runs the multimode setup, and its result alone decides initSuccess.
                    if (session.HasFlag(ApplicationMode.MultiMode))
                    {
                        if (InitializeMultiModeSession(loginInfo, session))
                        {
                            initSuccess = true;
                        }
                        else
                        {
                            initSuccess = false;
                            Logger.Warning("Unable to initialize multimode session for user id {0}.", loginInfo.Id);
                        }
                    }
                }
            }

            return initSuccess;
        }


        /// <summary>
        /// Switches the current thread's culture and UI culture; an unknown culture name makes the
        /// CultureInfo constructor throw, which is logged and leaves the thread cultures unchanged.
        /// </summary>
        private static void InitializeLanguage(string language)
        {
            try
            {
                CultureInfo info = new CultureInfo(language);
                if (info != null)
                {
                    Thread.CurrentThread.CurrentCulture = info;
                    Thread.CurrentThread.CurrentUICulture = info;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Fills the command center part of the session. A command center system administrator is
        /// moved onto the admin user of the first context returned by GetContexts, taking that
        /// user's client and id; other users keep their own client and id when both a context id
        /// and a client id are present. The result starts as whether a token exists, and in pure
        /// multimode with a command center id it becomes whether the user is an administrator or
        /// holds at least one permission object.
        /// </summary>
        private static bool InitializeMultiModeSession(UserLoginDTO loginInfo, StateManagement.Session session)
        {
            session.CommandCenterUser.Id = loginInfo.CommandCenterId.GetValueOrDefault();
            session.CommandCenterUser.IsSysAdmin = loginInfo.IsSystemAdministrator;
            session.CommandCenterUser.Token = loginInfo.CommandCenterToken;

            if (loginInfo.IsSystemAdministrator)
            {
                var contexts = MultiModeContext.System.GetContexts(false);

                if (contexts != null)
                {
                    var context = contexts.FirstOrDefault();
                    UserLogin admin = Evsano.Data.DataContext.System.GetCommandCenterAdminUser(context.Id);
                    if (admin != null)
                    {
                        session.CommandCenterUser.Context = context.Name;
                        session.CommandCenterUser.ContextId = context.Id;
                        session.ClientId = admin.ClientId.GetValueOrDefault();
                        session.User.Id = admin.Id;
                    }
                }
            }
            else
            {
                if (loginInfo.CommandCenterContextId.HasValue)
                {
                    if (loginInfo.ClientId.HasValue)
                    {
                        session.CommandCenterUser.Context = loginInfo.CommandCenterContext;
                        session.CommandCenterUser.ContextId = loginInfo.CommandCenterContextId.Value;
                        session.ClientId = loginInfo.ClientId.Value;
                        session.User.Id = loginInfo.Id;
                    }
                }
            }

            bool hasAccess = session.CommandCenterUser.Token != null;

            // Exact equality, not HasFlag: a mode combining multimode with other flags keeps the
            // token-based answer.
            if (session.ApplicationMode == ApplicationMode.MultiMode)
            {
                if (loginInfo.CommandCenterId.HasValue)
                {
                    Evsano.API.MultiMode.DTO.UserPermissions permissions = Evsano.Data.MultiModeContext.GetMultiMode(session.ClientId).Security.GetPermissions(loginInfo.CommandCenterId.Value);
                    // A non-administrator with zero permission objects gets false, so
                    // InitializeUserSession fails and AuthenticateUser logs off and throws.
                    hasAccess = permissions.IsAdministrator || permissions.PermissionObjects.Count() > 0;
                }
            }
            return hasAccess;
        }
        #endregion

        #region Multi Factor Authentication
        /// <summary>
        /// Remember-MFA lifetime in days from the "RememberMfaExpirationInDays" setting, 60 when
        /// unset; read again on every access.
        /// </summary>
        public static double RememberMfaExpirationInDays => ConfigManager.ApplicationConfig.GetDouble("RememberMfaExpirationInDays", 60d);

        /// <summary>
        /// Asks the data layer for a token expiring the configured number of days from now in UTC,
        /// then stores its selector and Base64 validator joined by a dot, with the cookie expiry
        /// equal to the token's ExpirationDate.
        /// </summary>
        public static void SetRememberMfaCookie(HttpResponseBase response, int userId)
        {
            var tokenSet = DataContext.System.CreateUserToken(userId, DateTime.UtcNow.AddDays(RememberMfaExpirationInDays));
            // Neither a Guid string nor the Base64 alphabet contains '.', so the first dot cleanly
            // separates selector from validator.
            var cookieValue = $"{tokenSet.Selector}.{Convert.ToBase64String(tokenSet.Validator)}";

            var cookie = new HttpCookie(TorriraSP_RememberMfaCookieName, cookieValue)
            {
                Expires = tokenSet.ExpirationDate
            };

            response.Cookies.Add(cookie);
        }

        /// <summary>
        /// Returns true only when the cookie exists, splits into at least two parts, the first
        /// parses as a Guid, and the data layer accepts the decoded validator for this user id. A
        /// second part that is not valid Base64 makes Convert.FromBase64String throw
        /// FormatException to the caller.
        /// </summary>
        public static bool ValidateRememberMfaCookie(HttpRequestBase request, int userId)
        {
            var cookie = request.Cookies.Get(TorriraSP_RememberMfaCookieName);
            if (cookie != null)
            {
                var split = cookie.Value.Split('.');
                if (split.Length > 1 && Guid.TryParse(split[0], out Guid selector))
                {
                    var validator = Convert.FromBase64String(split[1]);
                    return DataContext.System.ValidateUserToken(selector, validator, userId);
                }
            }
            return false;
        }

        #endregion

        #region Session Authentication

        /// <summary>
        /// Decodes the token with HMAC SHA-256 and the "JwtBasedSsoSecret" setting, verifying the
        /// signature, and maps the payload onto SSOLoginDTO for AuthenticateUser. Expired tokens,
        /// bad signatures and other errors are access-logged separately; exceptions thrown by
        /// AuthenticateUser itself, including the MFA ones, also reach the general catch. Every
        /// failure abandons the session and redirects to the current controller's LogOff.
        /// </summary>
        public static ActionResult AuthenticateJwtBasedSso(ControllerContext controllerContext, string token)
        {
            try
            {
                string secret = ConfigManager.ApplicationConfig.GetString("JwtBasedSsoSecret");
                SSOLoginDTO data = new JwtBuilder()
                    .WithAlgorithm(new HMACSHA256Algorithm())
                    .WithSecret(secret)
                    .MustVerifySignature()
                    .Decode<SSOLoginDTO>(token);

                return AuthenticateUser(data.UserName, null, data.ContextName, controllerContext, false, data);
            }
            catch (JWT.Exceptions.TokenExpiredException ex)
            {
                // The expiry exception still carries the decoded payload, so the "userName" and
                // "contextName" keys are recovered for the log; missing keys are logged as empty
                // strings.
                var payloadData = ex.PayloadData;
                payloadData.TryGetValue("userName", out object userName);
                payloadData.TryGetValue("contextName", out object contextName);
                Logger.CreateAccessLog(new LoginFailedLog(userName?.ToString() ?? string.Empty, contextName?.ToString() ?? string.Empty, "Torrira SSO JWT has expired"));
            }
            catch (JWT.Exceptions.SignatureVerificationException)
            {
                Logger.CreateAccessLog(new LoginFailedLog(string.Empty, string.Empty, "Torrira SSO JWT has invalid signature"));
            }
            catch (Exception exc)
            {
                Logger.CreateAccessLog(new LoginFailedLog(string.Empty, string.Empty, $"Torrira SSO JWT failed: {exc.Message}"));
            }

            AbandonSession(controllerContext);
            string controllerName = controllerContext.RouteData.Values["controller"].ToString();
            string redirectURL = "~/" + controllerName + "/LogOff";
            return new RedirectResult(redirectURL);
        }

        #endregion

        /// <summary>
        /// Replaces the last-session cookie with one holding only the multimode sub-key, lasting
        /// five days, HttpOnly, scoped to the application path and Secure on HTTPS.
        /// RemoveCRLFSequences is applied to the name, value and path before they reach the
        /// response headers.
        /// </summary>
        public static void SetLastSessionIsMultiMode(HttpRequestBase request, HttpResponseBase response, bool isMultiMode)
        {
            HttpCookie cookie = new HttpCookie(TorriraSP_InfoCookieName.RemoveCRLFSequences());
            cookie[MULTIMODE_PARAM_NAME] = isMultiMode.ToString().RemoveCRLFSequences();
            cookie.Expires = DateTime.Now.AddDays(5);
            cookie.HttpOnly = true;
            cookie.Path = request.ApplicationPath.RemoveCRLFSequences();
            cookie.Secure = request.IsSecureConnection;
            response.Cookies.Add(cookie);
        }

        /// <summary>
        /// Without the cookie, SaaS installs answer false and other installs answer whether the
        /// configured application mode has the MultiMode flag. With the cookie, a missing or empty
        /// sub-key gives false; otherwise Convert.ToBoolean parses it, so "True" gives true and
        /// text that is not a boolean throws FormatException.
        /// </summary>
        public static bool LastSessionWasMultimode(HttpRequestBase request)
        {
            HttpCookie cookie = request.Cookies[TorriraSP_InfoCookieName];
            bool isSaaS = ConfigManager.ApplicationConfig.IsSaaS;
            if (cookie == null)
            {
                if (isSaaS)
                {
                    return false;
                }
                else
                {
                    return ConfigManager.ApplicationConfig.ApplicationMode.HasFlag(ApplicationMode.MultiMode);
                }
            }
            string rememberMode = cookie[MULTIMODE_PARAM_NAME];
            bool lastWasMultiMode = !string.IsNullOrEmpty(rememberMode) ? System.Convert.ToBoolean(rememberMode) : false;

            return lastWasMultiMode;
        }

        /// <summary>
        /// Returns an empty string when the cookie is absent; a cookie without a "LastContext"
        /// sub-key yields null from the indexer.
        /// </summary>
        public static string LastSessionContext(HttpRequestBase request)
        {
            HttpCookie cookie = request.Cookies[TorriraSP_InfoCookieName];
            if (cookie == null)
            {
                return string.Empty;
            }
            return cookie["LastContext"];
        }

        /// <summary>
        /// Runs on every successful login; only users with a client trigger their client's license
        /// expiration notifications.
        /// </summary>
        public static void InitializeNotifications(UserLoginDTO loginInfo)
        {
            if (loginInfo.ClientId.HasValue)
            {
                DataContext.Get(loginInfo.ClientId.Value).License.SendExpirationNotifications();
            }
        }

        /// <summary>
        /// Accepts only absolute URLs. A host equal to the current request host, ignoring case,
        /// passes at once; otherwise each trimmed entry of the comma-separated
        /// "MultiModeLoginRedirectionWhiteList" client setting is tried as an absolute URL (host
        /// compared), a "*.domain" wildcard, or a bare host name.
        /// </summary>
        private static bool IsUrlWhitelisted(ControllerContext controllerContext, string returnUrl)
        {
            Logger.Debug("Return URL: " + returnUrl);

            Uri returnUri;
            bool urlIsWhitelisted = false;
            if (Uri.TryCreate(returnUrl, UriKind.Absolute, out returnUri))
            {
                var returnHost = returnUri.Host;
                var currentHost = controllerContext.RequestContext.HttpContext.Request.Url.Host;

                if (returnHost.Equals(currentHost, StringComparison.OrdinalIgnoreCase))
                {
                    urlIsWhitelisted = true;
                }
                else
                {
                    var allowedHosts = DataContext.Current.Configuration.GetClientSetting<string>("MultiModeLoginRedirectionWhiteList") ?? "";
                    foreach (string whitelistedUrl in allowedHosts.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()).ToList())
                    {
                        Uri whitelistedUri;
                        if (Uri.TryCreate(whitelistedUrl, UriKind.Absolute, out whitelistedUri))
                        {
                            if (!whitelistedUri.Host.Equals(returnUri.Host, StringComparison.OrdinalIgnoreCase))
                            {
                                continue;
                            }
                            else
                            {
                                urlIsWhitelisted = true;
                                break;
                            }
                        }
                        else
                        {
                            if (whitelistedUrl.StartsWith("*."))
                            {
                                string compareString = whitelistedUrl.Substring(2);
                                // "*.example.com" admits "example.com" and "a.example.com" but not
                                // "badexample.com", because the suffix test includes the leading
                                // dot.
                                if (!returnHost.Equals(compareString, StringComparison.OrdinalIgnoreCase)
                                    && !returnHost.EndsWith("." + compareString, StringComparison.OrdinalIgnoreCase))
                                {
                                    continue;
                                }
                                else
                                {
                                    urlIsWhitelisted = true;
                                    break;
                                }
                            }
                            else if (returnHost.Equals(whitelistedUrl, StringComparison.OrdinalIgnoreCase))
                            {
                                urlIsWhitelisted = true;
                                break;
                            }
                        }
                    }
                }
                // Every call with an absolute URL, accepted or not, expires the ReturnUrl cookie
                // by dating it a minute in the past, so a stored login target read by
                // RedirectToHome is consumed once.
                HttpCookie cookie = new HttpCookie("ReturnUrl", "");
                cookie.HttpOnly = true;
                cookie.Secure = controllerContext.RequestContext.HttpContext.Request.IsSecureConnection;
                cookie.Expires = DateTime.Now.AddMinutes(-1);
                controllerContext.HttpContext.Response.Cookies.Add(cookie);


                return urlIsWhitelisted;
            }


            return false;
        }

        /// <summary>
        /// A whitelisted ReturnUrl cookie takes priority and leads to that URL with the command
        /// center user's reporting token added. Otherwise the OnlyLoginEnabled setting forces a
        /// logoff; system administrators go to Admin/General/Clients, multimode command center
        /// users to the multimode contexts page or the Project area, survey-mode sessions to the
        /// Survey area, and anyone left over is logged off.
        /// </summary>
        public static ActionResult RedirectToHome(ControllerContext controllerContext, string onErrorRedirectURL = null)
        {
            string area = string.Empty;
            string controller = "Home";
            string action = "Index";
            StateManagement.Session session = controllerContext.Controller.GetContext().Session;
            HttpCookie cookie = controllerContext.RequestContext.HttpContext.Request.Cookies["ReturnUrl"];
            Logger.Debug(string.Format("Return URL: {0}", cookie));
            if (cookie != null)
            {
                // The cookie value is URL-decoded before the whitelist check and before it is
                // rebuilt into the redirect.
                string returnUrl = HttpUtility.UrlDecode(cookie.Value);

                if (IsUrlWhitelisted(controllerContext, returnUrl))
                {
                    var builder = new UriBuilder(returnUrl);
                    var queryParams = HttpUtility.ParseQueryString(builder.Query);
                    Evsano.API.MultiMode.DTO.UserDTO user = Evsano.Data.MultiModeContext.Current.User.GetUser(session.CommandCenterUser.Id);
                    Logger.Debug("ReportingToken: " + user.ReportingToken);
                    queryParams.Add("token", user.ReportingToken);
                    return new RedirectResult($"{builder.Uri.GetLeftPart(UriPartial.Path)}?{queryParams}");
                }
                else Logger.Info("Invalid redirection occurred to " + returnUrl + " on Multimode login. The URL is not whitelisted and redirection has been rejected. Please verify the A4Survey_ClientSetting : MultiModeLoginRedirectionWhiteList");
            }

            bool onlyLogin;
            // A missing or unparsable setting counts as false.
            if (bool.TryParse(WebConfigurationManager.AppSettings["OnlyLoginEnabled"], out onlyLogin) && onlyLogin)
            {
                return LogOff(controllerContext, onErrorRedirectURL);
            }

            if (Evsano.Data.DataContext.System.IsUserSystemAdministrator(session.User.Name))
            {
                area = "Admin";
                controller = "General";
                action = "Clients";
            }
            else if (session.HasFlag(ApplicationMode.MultiMode) && session.CommandCenterUser != null && session.CommandCenterUser.Id > 0)
            {
                if (session.CommandCenterUser.IsSysAdmin && session.ClientId == 0)
                {
                    area = "Admin";
                    controller = "MultiMode";
                    action = "Contexts";
                }
                else
                {
                    area = "Project";
                }
            }
            else if (session.HasFlag(ApplicationMode.EvsanoSurvey))
            {
                area = "Survey";
            }

            // Area stays empty only when none of the branches above matched.
            if (string.IsNullOrWhiteSpace(area))
            {
                return LogOff(controllerContext);
            }

            return new RedirectToRouteResult(new RouteValueDictionary { { "area", area }, { "controller", controller }, { "action", action } });
        }

        /// <summary>
        /// For multimode sessions whose current context has the monitoring feature, monitoring is
        /// logged off for the session's client; the session is then abandoned. A LogoutReturnUrl
        /// cookie, when present, is expired and its value used as the redirect; otherwise the
        /// browser goes to the Login action of the current controller in the Home area, carrying
        /// OnErrorRedirectUrl.
        /// </summary>
        public static ActionResult FinalizeLogOff(ControllerContext controllerContext, string onErrorRedirectURL = null)
        {
            StateManagement.Session session = controllerContext.Controller.GetContext().Session;
            Logger.Info("User {0} finalized log off", null, null, session.User.Name);

            if (session.HasFlag(ApplicationMode.MultiMode))
            {
                if (MultiModeContext.Current.Security.HasFeature(Evsano.API.MultiMode.FeaturePermission.USM_CC_CAN_USE_MONITORING))
                {
                    MultiModeContext.GetMultiMode(session.ClientId).Diagnostics.LogoffMonitoring();
                }
            }
            AbandonSession(controllerContext);
            // Custom redirect from return URL cookie
            HttpCookie returnCookie = controllerContext.RequestContext.HttpContext.Request.Cookies["LogoutReturnUrl"];
            Logger.Debug(string.Format("Logout return URL: {0}", returnCookie));
            if (returnCookie != null)
            {
                HttpCookie cookie = new HttpCookie("LogoutReturnUrl", "");
                cookie.HttpOnly = true;
                cookie.Secure = controllerContext.RequestContext.HttpContext.Request.IsSecureConnection;
                cookie.Expires = DateTime.Now.AddMinutes(-1);
                controllerContext.HttpContext.Response.Cookies.Add(cookie);
                return new RedirectResult(returnCookie.Value);
            }

            // The variable named controller holds "Home" and is used as the area value, while the
            // current controller name fills the controller slot.
            string controller = "Home";
            string controllerName = controllerContext.RouteData.Values["controller"].ToString();

            return new RedirectToRouteResult(new RouteValueDictionary { { "area", controller }, { "controller", controllerName }, { "action", "Login" }, { "OnErrorRedirectUrl", onErrorRedirectURL } });
        }

        /// <summary>
        /// Applies to non-system-administrator users with a client whose
        /// "MultiFactorAuthentication" setting is true, false when unset. A second factor is needed
        /// when any of the user's groups has MfaActive and no valid remember-MFA cookie exists:
        /// with an email a fresh code is mailed and MultiFactorAuthenticationRequiredException is
        /// thrown, without one EmailRegistrationRequiredException is thrown.
        /// </summary>
        private static void AuthenticateMfa(HttpRequestBase request, UserLoginDTO loginInfo)
        {
            if (!DataContext.System.IsUserSystemAdministrator(loginInfo.UserName))
            {
                if (loginInfo.ClientId.HasValue)
                {
                    DataContext clientContext = DataContext.Get(loginInfo.ClientId.Value);
                    bool mfaFeatureFlag = clientContext.Configuration.GetClientSetting<bool>(FeatureToggleKey.MultiFactorAuthentication.ToString(), false);
                    if (mfaFeatureFlag)
                    {
                        bool mfaUserAccount = DataContext.Get(loginInfo.ClientId.Value).User.GetUserGroupsForUser(loginInfo.Id).Any(x => x.MfaActive);
                        if (mfaUserAccount && !ValidateRememberMfaCookie(request, loginInfo.Id))
                        {
                            if (!string.IsNullOrEmpty(loginInfo.Email))
                            {
                                SendNewMfaCodeEmail(loginInfo.ClientId.GetValueOrDefault(), loginInfo.Id, loginInfo.Email, loginInfo.UserName);
                                throw new MultiFactorAuthenticationRequiredException();
                            }
                            else
                            {
                                throw new EmailRegistrationRequiredException();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Has the data layer generate a code for this user and client; a null code means no email
        /// and no log entry, otherwise the code is mailed and the request logged.
        /// </summary>
        public static void SendNewMfaCodeEmail(int clientId, int userId, string email, string userName)
        {
            string code = DataContext.System.GenerateUserMfaCode(userId, clientId);
            if (code != null)
            {
                new MfaCodeEmail(clientId, email, code).Send();
                Logger.Info($"User {userName} has requested a MFA token");
            }
        }
    }
}
