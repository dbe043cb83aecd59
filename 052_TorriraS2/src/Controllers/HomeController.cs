/*
 * Serves the entry points of a survey session: Index, Survey and ReloadSurvey render host pages,
 * and InitializeProject does the server-side start of a survey and answers with a JSON
 * InitializeProjectResultModel. InitializeProject resets the respondent session, loads the project
 * for the request's client and survey ids, and stores it in SurveyHttpContext.Current.Project. It
 * then runs ValidateAccess, which calls ValidateSurveyAccess and then InitializeRespondent, and
 * that method reads the stored project back, so this order has to be kept. Failures are turned
 * either into JSON outcomes or, in the page actions, into the Error or Loading view through
 * DisplayErrorMessage, HandleTermination and DisplayLoadingPage. Shared state lives in
 * RespondentContext.Current, SurveyHttpContext.Current, the ASP.NET Session and HttpContext.Items.
 */
using Evsano.API.Enums;
using Evsano.API.Enums.Security;
using Evsano.API.Exceptions.SurveyEngine;
using Evsano.API.SurveyEngine;
using Evsano.API.Settings;
using Evsano.Data;
using Evsano.Utilities;
using System;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.Helpers;
using System.Web.Mvc;
using System.Web.Security.AntiXss;
using Torrira.Diagnostic;
using Torrira.S2.Helpers;
using Torrira.S2.Models;
using Torrira.SurveyEngine.BLL;
using Torrira.SurveyEngine.BLL.ClientManagement;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.BLL.Helper;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement;
using Torrira.SurveyEngine.BLL.SessionManagement;
using Torrira.SurveyEngine.SessionStateManagement;
using Torrira.SurveyEngine.Web;
using Torrira.SurveyEngine.Web.Resources;

namespace Torrira.S2.Controllers
{
    public class HomeController : Controller
    {
        /// <summary>
        /// Renders a page whose model points at Responses/Index plus the loading arguments taken
        /// from the request, after first preparing the survey session on the server.
        /// </summary>
        public ActionResult Index()
        {
            S2Request req = new S2Request();
            try
            {
                // Called for its side effects on session and context only; the JSON result it
                // returns, including any redirect or termination it carries, is discarded here.
                InitializeProject();
                var responseIndexAction = Url.Action("Index", "Responses");
                var model = new IndexRedirectionModel
                {
                    Route = responseIndexAction,
                    Arguments = req.GetLoadingRedirectArguments()
                };
                return View(model);
            }
            catch (SurveyEngineException ex)
            {
                // Only a SurveyEngineException that escapes InitializeProject reaches this point;
                // a loading exception shows the Loading view and anything else shows the Error
                // view.
                return SurveyEngineExceptionHandling(ex, req);
            }
        }

        /// <summary>
        /// Each outcome is a JsonNetActionResult wrapping InitializeProjectResultModel:
        /// IsSuccessful, a redirect URL, a Termination, IsLoading or a display message. Survey also
        /// calls this method directly and inspects the IsLoading flag.
        /// </summary>
        public ActionResult InitializeProject()
        {
            S2Request req = new S2Request();
            var loginProvider = new S2LoginProvider();
            LanguageHelper.InitializeCulture(Request);
            try
            {
                // Clears what is left of any earlier session before the respondent context below
                // is stamped with this request's values.
                SessionUtility.CleanPrevious(User, true);

                // Starts the respondent from a clean session tied to this request's creation
                // identifier and mode, with no current page, so the survey restarts rather than
                // resumes a page.
                RespondentContext.Current.Session.Clear(false);
                RespondentContext.Current.Session.SessionCreationUniqueIdentifier = req.SessionCreationUniqueIdentifier;
                RespondentContext.Current.ProjectMode = req.ProjectMode;
                RespondentContext.Current.CurrentPage = null;

                // Throws InvalidSurveyAccessException when the client or survey id is zero; the
                // matching catch below turns that into a Termination result.
                var project = GetProject(req);

                // respondent can be deleted from database if record was not submitted to respondent server
                // on reset, restart we need to reset project and respondent on database
                if (RespondentContext.Current.ProjectMode != ProjectMode.Live && project != null)
                {
                    project.Respondents?.ResetAnswers();
                }

                // Must be set before ValidateAccess, because InitializeRespondent and the message
                // lookup in the last catch read the project from here.
                SurveyHttpContext.Current.Project = project;


                // A null or empty value means access is granted; otherwise the value is an
                // absolute login URL the client is sent to.
                var validAccess = ValidateAccess(project, loginProvider, req);
                if (!string.IsNullOrEmpty(validAccess))
                {
                    return new JsonNetActionResult(InitializeProjectResultModel.RedirectToUrl(validAccess), true, "G");
                }

                // go to survey
                return new JsonNetActionResult(new InitializeProjectResultModel { IsSuccessful = true }, true, "G");
            }
            catch (SAMLRequiredException)
            {
                // The SAML sign-in path is relative, so ToAbsoluteUrl prefixes it with the API
                // base URL built from the forwarded headers.
                return new JsonNetActionResult(InitializeProjectResultModel.RedirectToUrl(ToAbsoluteUrl("/Saml2/SignIn?noses=")), true, "G");
            }
            catch (AuthentificationException ex)
            {
                Logger.Error((int)ex.ErrorMessageCode, "InitializeProject.AuthentificationException", ex, null);
                // The login provider builds the login URL from the request's survey token; it may
                // be relative, so it is made absolute before being returned.
                string redirectUrl = loginProvider.RedirectToLogin(req.SurveyToken, true);
                return new JsonNetActionResult(InitializeProjectResultModel.RedirectToUrl(ToAbsoluteUrl(redirectUrl)), true, "G");
            }
            catch (InterruptedByTerminationException ex)
            {
                Logger.Error((int)ex.ErrorMessageCode, "InitializeProject.InterruptedByTerminationException", ex, null);
                return new JsonNetActionResult(new InitializeProjectResultModel { Termination = ex.Value }, true, "G");
                
            }
            catch (InvalidSurveyAccessException ex)
            {
                Logger.Error((int)ex.ErrorMessageCode, "InitializeProject.InvalidSurveyAccessException", ex, null);

                // Maps the access exception's reason to a Termination, which the client then acts
                // on (a redirect or a message).
                var terminationHelper = new TerminationHelper();
                var term = terminationHelper.GetExceptionTermination(ex) ;

                return new JsonNetActionResult(new InitializeProjectResultModel { Termination = term }, true, "G");

            }
            catch (SurveyLoadingException ex)
            {
                Logger.Error((int)ex.ErrorMessageCode, "InitializeProject.SurveyLoadingException", ex, null);

                // IsLoading tells the caller the survey is still being cached; Survey uses this
                // flag to render itself again in loading mode.
                return new JsonNetActionResult(new InitializeProjectResultModel { IsLoading = true }, true, "G");
            }
            catch (SurveyEngineException ex)
            {
                var messageCode = ex.ErrorMessageCode;
                Logger.Error((int)messageCode, "InitializeProject.SurveyEngineException", ex, null);

                // Translatable codes take the project's message in the request language, falling
                // back to "en"; any other code reads the resource string named after the enum
                // value.
                var message = SurveyMessageFacade.SurveyTranslatableMessageCodeTypes.Contains(messageCode)
                    ? SurveyHttpContext.Current.Project.Messages.GetMessage(req.Language ?? "en", messageCode)
                    : ErrorMessages.ResourceManager.GetString(messageCode.ToString());

                return new JsonNetActionResult(InitializeProjectResultModel.DisplayMessage(message, messageCode), true, "G");
            }
        }

        /// <summary>
        /// Returns null when access is granted, or when the project is null, and otherwise an
        /// absolute login URL. In that case the respondent is not initialised and the response
        /// headers are not added.
        /// </summary>
        private string ValidateAccess(IProject project, ILoginProvider loginProvider, S2Request req)
        {
            // if project is null, it means that an unauthenticated user tries to access
            if (project != null)
            {
                RespondentContext.Current.Session.ClientId = project.Client.Id;
                // The ASP.NET session timeout follows the project's settings from here on.
                Session.Timeout = project.Settings.SessionTimeout;

                var loginUrl = ValidateSurveyAccess(project, loginProvider, req);

                if (string.IsNullOrEmpty(loginUrl))
                {
                    // import random / static values stored in link's query parameter
                    if (req.UrlImport)
                    {
                        // Answers imported from the link's query parameters are stored in the
                        // respondent context before the respondent is initialised.
                        RespondentContext.Current.UrlImportValues = SurveyUrlHelper.GetAnswers(req, project, Server);
                    }

                    InitializeRespondent(req);
                }
                else
                {
                    //project has not been loaded, return login URL without authentication
                    return ToAbsoluteUrl(loginUrl);
                }
            }

            // Added on every path that returns null, including when the project is null; the
            // second header is empty when HttpContext.Items holds no "vx-skey".
            Response.AddHeader("X-VX-PSID", Session.SessionID);
            Response.AddHeader("X-VX-SKEY", HttpContext.Items["vx-skey"]?.ToString() ?? "");

            return null;
        }

        private string ToAbsoluteUrl(string url)
        {
            if (!IsAbsoluteUrl(url))
            {
                return GetApiUrl().TrimEnd('/') + "/" + url.TrimStart('/');
            }

            return url;
        }

        private bool IsAbsoluteUrl(string url)
        {
            return Uri.TryCreate(url, UriKind.Absolute, out var _);
        }

        private ActionResult SurveyEngineExceptionHandling(SurveyEngineException ex, S2Request req)
        {
            // A pattern check by type: loading exceptions get the loading page, and every other
            // engine exception goes to the error message path.
            var loadingException = ex as SurveyLoadingException;
            if (loadingException != null)
            {
                return DisplayLoadingPage(req, loadingException);
            }
            return DisplayErrorMessage(req, ex);
        }

        private string GetApiUrl()
        {
            string headerAppHost = Request.Headers["X-Forwarded-Proto"];
            string scheme = string.IsNullOrEmpty(headerAppHost) ? Request.Url.Scheme : headerAppHost;

            string overrideHost = Request.Headers["X-Forwarded-Host"];
            string appHost = string.IsNullOrEmpty(overrideHost) ? Request.Url.Host : overrideHost;

            var url = new UriBuilder(Request.Url.GetLeftPart(UriPartial.Authority) + Request.ApplicationPath);
            url.Host = appHost;
            url.Scheme = scheme;

            // Remove port number for default HTTP or HTTPS ports
            if (url.Port == 80 || url.Port == 443)
            {
                url.Port = -1;
            }

            return url.ToString();
        }

        /// <summary>
        /// Renders the survey host page and picks the URL the page loads next. In responses-viewing
        /// mode it first runs InitializeProject in-process: if the survey is loading, the page
        /// targets Survey itself with IsLoading set; a download request is redirected at once to
        /// Responses/Download; otherwise it targets Responses/Index. In every other mode the target
        /// is InitializeProject.
        /// </summary>
        public ActionResult Survey()
        {
            S2Request req = new S2Request();
            LanguageHelper.InitializeCulture(Request);
            

            string redirectAction;
            bool initialiseProject = false;
            var loadingArguments = req.GetLoadingRedirectArguments();

            if (req.ViewResponses)
            {
                var result = InitializeProject() as JsonNetActionResult;
                // A null result or model, for example a non-JSON result, falls through to the
                // Responses/Index branch unless Download is set.
                var resultModel = result?.Data as InitializeProjectResultModel;

                if (resultModel != null && resultModel.IsLoading)
                {
                    redirectAction = Url.Action("Survey", "Home");
                    initialiseProject = true;
                }
                else if (req.Download) {
                    redirectAction = Url.Action("Download", "Responses");
                    return Redirect(redirectAction+loadingArguments);
                }

                else
                {
                    redirectAction = Url.Action("Index", "Responses");
                }
            }
            else
            {
                redirectAction = Url.Action("InitializeProject", "Home");
            }

            // The A4SurveyUrl setting must be an absolute URI, or this constructor throws.
            var uri = new Uri(SitesInfo.Current.A4SurveyUrl);

            // An empty key, which is the default, leaves IsRumRayGunEnabled false.
            var rayGunKey = DataContext.Config.GetApplicationSetting("S2_RUMRayGunKey", "");
            var antiforgeryToken = "";
            if (req.ProjectMode == ProjectMode.Live)
            {
                // Live mode only: the cookie token is kept in the respondent session instead of
                // being written as a cookie here, and the form token goes to the view; other modes
                // pass an empty token.
                AntiForgery.GetTokens(null, out var cookieValue, out antiforgeryToken);
                RespondentContext.Current.Session.AntiForgeryToken = cookieValue;
            }

            var finalUrl = redirectAction + loadingArguments;

            // Guards the concatenated route and loading arguments before they are handed to the
            // view as its target URL.
            if (!Uri.IsWellFormedUriString(finalUrl, UriKind.RelativeOrAbsolute))
            {
                throw new ArgumentException("Invalid URL format");
            }


            // PreviewQuestionId is -1 when no start question was requested. ContainerHost falls
            // back to the authority of A4SurveyUrl, and the accessibility panel is hidden when
            // DataContext has no client (id 0) or the client's toggle setting says so.
            var model = new HomeModel
            {
                AllowDebug = req.ProjectMode == ProjectMode.View,
                PreviewQuestionId = req.StartQuestionId ?? -1,
                ApiUrl = GetApiUrl(),
                ContainerHost = req.ContainerHost ?? uri.GetLeftPart(UriPartial.Authority),
                Mode = req.ProjectMode,
                DisplayInThemeEditor = req.DisplayInThemeEditor,
                RumRayGunKey = rayGunKey,
                IsRumRayGunEnabled = !string.IsNullOrWhiteSpace(rayGunKey),
                Url = finalUrl,
                ViewResponses = req.ViewResponses,
                IsLoading = initialiseProject,
                HideAccessibilityPanel = DataContext.Current.ClientId == 0 || DataContext.Current.Configuration.GetClientSetting(FeatureToggleKey.DisableAccessibilityInS2.ToString(), true), 
                AntiForgeryToken = antiforgeryToken,
                SessionKey = HttpContext.Items["vx-skey"]?.ToString()
            };
            return View(model);
        }

        /// <summary>
        /// Rebuilds the host page from the current respondent context rather than from request
        /// parameters. No target URL is set, and Mode falls back to Live when the session has no
        /// respondent id (0).
        /// </summary>
        public ActionResult ReloadSurvey()
        {
            LanguageHelper.InitializeCulture(Request);

            var rayGunKey = DataContext.Config.GetApplicationSetting("S2_RUMRayGunKey", "");
            var uri = new Uri(SitesInfo.Current.A4SurveyUrl);

            var antiforgeryToken = "";
            // Same anti-forgery handling as in Survey, keyed on the mode already stored in the
            // respondent context.
            if (RespondentContext.Current.ProjectMode == ProjectMode.Live)
            {
                AntiForgery.GetTokens(null, out var cookieValue, out antiforgeryToken);
                RespondentContext.Current.Session.AntiForgeryToken = cookieValue;
            }

            var model = new HomeModel
            {
                AllowDebug = RespondentContext.Current.ProjectMode == ProjectMode.View,
                RumRayGunKey = rayGunKey,
                ContainerHost = uri.GetLeftPart(UriPartial.Authority),
                IsRumRayGunEnabled = !string.IsNullOrWhiteSpace(rayGunKey),
                PreviewQuestionId = -1,
                ApiUrl = GetApiUrl(),
                Mode = RespondentContext.Current.Session.RespondentId != 0 ? RespondentContext.Current.ProjectMode : ProjectMode.Live,
                HideAccessibilityPanel = DataContext.Current.ClientId == 0 || DataContext.Current.Configuration.GetClientSetting(FeatureToggleKey.DisableAccessibilityInS2.ToString(), true),
                AntiForgeryToken = antiforgeryToken,
                SessionKey = HttpContext.Items["vx-skey"]?.ToString()
            };
            return View(model);
        }

        /// <summary>
        /// Returns the live project for Live mode and the test project, keyed by the session
        /// creation identifier, for any other mode. After the zero-id guard both ids are non-zero,
        /// so a non-Live mode always takes the second branch.
        /// </summary>
        private IProject GetProject(S2Request req)
        {
            IProject project = null;

            if (req.ClientId == 0 || req.SurveyId == 0)
            {
                throw new InvalidSurveyAccessException(InvalidSurveyAccessException.ExceptionReason.InvalidArguments);
            }

            if (req.ProjectMode == ProjectMode.Live && req.ClientId != 0 && req.SurveyId != 0)
            {
                project = SurveyProvider.GetProject(req.ClientId, req.SurveyId, 0);
            }
            else if (req.ClientId != 0 && req.SurveyId != 0)
            {
                project = SurveyProvider.GetTestProject(req.ClientId, req.SurveyId, req.SessionCreationUniqueIdentifier, 0);
            }
            return project;
        }

        private string ValidateSurveyAccess(IProject project, ILoginProvider loginProvider, S2Request req)
        {
            // Only live surveys that are not in responses-viewing mode are checked. The flag
            // passed along is true when the requested survey differs from the one recorded in the
            // session; every other case returns null, meaning no login redirect.
            if (req.ProjectMode == ProjectMode.Live && !req.ViewResponses)
            {
                return project.ValidateSurveyAccess(loginProvider, req.RespondentPin, req.SurveyPassword, req.SessionCreationUniqueIdentifier, (req.SurveyId != RespondentContext.Current.Session.SurveyId), false, req.SurveyToken);
            }

            return null;
        }

        /// <summary>
        ///  1. Resume process     -> If Cookie Exists & Cookie Match Survey 
        ///  2. SAML process       -> If Authentication == SAML
        ///  3. RespondentId flow  -> If RespondentId is provided
        ///  4. RespondentPin flow -> Otherwise use RespondentPin
        /// </summary>
        private void InitializeRespondent(S2Request req)
        {
            var project = SurveyHttpContext.Current.Project;
            var projectMode = RespondentContext.Current.ProjectMode;
            var cookieManager = new SurveyCookieManager(req);

            // Viewing responses clears the previous session again before a respondent is attached.
            if (req.ViewResponses)
            {
                SessionUtility.CleanPrevious(User, true);
            }

            IRespondent respondent = null;
            
            if (projectMode == ProjectMode.Live)
            {
                // A resume is used only when the survey cookie exists and its values match this
                // project; otherwise a SAML project may supply the respondent.
                if (cookieManager.Exists && cookieManager.ValuesMatchRequest(project))
                {
                    respondent = project.Respondents.InitializeRespondent(cookieManager.RespondentIdValue, req.Language, req.InvitationIdentifier, req.DistributionId, req.ViewResponses);
                }
                else if (project.Settings.IsSAMLAuthentication)
                {
                    respondent = SAMLHelper.InitializeSAMLRespondent(project);
                    if(respondent == null)
                    {
                        // If SAML yields no respondent, the method stops here, so no cookie,
                        // device or respondent update is made.
                        return;
                    }
                }
            }

            // Fallback order when nothing was resumed: an explicit respondent id greater than zero
            // first, then the respondent PIN.
            if (respondent == null)
            {
                if(respondent == null && req.RespondentId > 0)
                {
                    respondent = project.Respondents.InitializeRespondent(req.RespondentId, req.Language, req.InvitationIdentifier, req.DistributionId, req.ViewResponses);
                }

                if(respondent == null)
                {
                    respondent = project.Respondents.InitializeRespondent(req.RespondentPin, req.Language, req.InvitationIdentifier, req.DistributionId, req.ViewResponses);
                }
            }


            if (projectMode == ProjectMode.Live)
            {
                // Live mode records the respondent's id and PIN in an authentication cookie, which
                // the resume branch above matches on a later visit.
                cookieManager.CreateRespondentAuthentificationCookie(project.Settings.ClientId, project.Settings.Id, respondent.Id, respondent.Pin);
                RespondentContext.Current.Session.SetDevice(SessionStateStoreProvider.SessionInformationProvider.DetectDevice(Request));
            }

            if (!req.ViewResponses)
            {
                // Outside responses-viewing mode, the session is written back to the respondent
                // and MarkSurveyAsCompleted is called on the project.
                RespondentContext.Current.Project.Respondents.UpdateRespondent(RespondentContext.Current.Session);
                project.MarkSurveyAsCompleted();
            }
        }

         /// <summary>
         /// Renders the login form. When a required password or PIN has been submitted, it instead
         /// redirects to the root with a new encrypted token that carries the PIN, which starts
         /// InitializeProject again.
         /// </summary>
         public ActionResult Login(LoginModel model)
        {
            S2Request req = new S2Request();
            LanguageHelper.InitializeCulture(Request);

            //In case in the passwordRedirectUrl there is any querystring parameter
            if (!string.IsNullOrEmpty(Request["st"]))
            {
                // A non-empty "st" value from the request replaces whatever token the model binder
                // supplied.
                model.Token = Request["st"];
            }

            if (req.SurveyId <= 0)
            {
                return DisplayErrorMessage(req, new InvalidSurveyAccessException(InvalidSurveyAccessException.ExceptionReason.InvalidArguments));
            }

            // Login always treats the survey as live and reads the latest project to set the
            // password and invitation-only flags; a null project leaves both flags false.
            RespondentContext.Current.ProjectMode = ProjectMode.Live;

            var project = SurveyProvider.GetLatestProject(req.ClientId, req.SurveyId);
            if (project != null)
            {
                model.IsPasswordProtected = !string.IsNullOrEmpty(project.Settings.SurveyPassword);
                model.IsInvitationOnly = project.Settings.SurveyAccessMode == SurveyAccessModes.InvitationOnly;
            }

            model.AuthenticationFailed = req.AuthentificationFailed;

            if ((model.IsPasswordProtected && !string.IsNullOrEmpty(model.Password)) || (model.IsInvitationOnly && !string.IsNullOrEmpty(model.PIN)))
            {
                // set encrypted pin in token
                var encryptedToken = Encrypter.GetEncryptedSurveyToken(req.SurveyToken.ClientId, req.SurveyToken.SurveyId, req.SurveyToken.InvitationId, model.PIN, req.SurveyToken.DistributionId, req.SurveyToken.RespondentId, req.SurveyToken.SocialMediaTitle);

                // set encrypted pin and encrypted password in uri for another call of initializeProject
                Response.Redirect(string.Format("~/?{0}={1}&{2}={3}&{4}={5}&m=2", "st", encryptedToken, "w", HttpUtility.UrlEncode(model.Password), "tui", req.SessionCreationUniqueIdentifier), true);
            }

            return View(model);
        }



        /// <summary>
        /// Shows the error page, using an invalid-arguments access exception as the carrier; a
        /// supplied code takes priority over that exception's own code.
        /// </summary>
        public ActionResult Error(MessageCodeType? code = null)
        {
            LanguageHelper.InitializeCulture(Request);

            return DisplayErrorMessage(new S2Request(), new InvalidSurveyAccessException(InvalidSurveyAccessException.ExceptionReason.InvalidArguments), code);
        }
        
        /// <summary>
        /// Message priority: an error message in the request, HTML-encoded, then the project's
        /// translated message for translatable codes, then the resource string named after the
        /// code. If all are blank, access and termination exceptions are handled as terminations,
        /// and any other exception shows the code's enum name.
        /// </summary>
        private ActionResult DisplayErrorMessage(S2Request req, SurveyEngineException ex, MessageCodeType? code = null)
        {
            Logger.Warning(req.SurveyId, string.Empty, ex.Message);
            var messageCode = code ?? ex.ErrorMessageCode;

            var message = req.ErrorMessage != null ?
                AntiXssEncoder.HtmlEncode(req.ErrorMessage, false) :
                (SurveyMessageFacade.SurveyTranslatableMessageCodeTypes.Contains(messageCode)
                    ? SurveyHttpContext.Current.Project.Messages.GetMessage(req.Language ?? "en", messageCode)
                    : ErrorMessages.ResourceManager.GetString(messageCode.ToString()));

            if(string.IsNullOrWhiteSpace(message))
            {
                if (ex is InvalidSurveyAccessException)
                {

                    var terminationHelper = new TerminationHelper();
                    var term = terminationHelper.GetExceptionTermination(ex);
               
                    // A termination can redirect instead of showing the Error view, so this path
                    // may leave the page entirely.
                    return HandleTermination(term);
                }

                if (ex is InterruptedByTerminationException)
                {
                    return HandleTermination((ex as InterruptedByTerminationException).Value);
                }

                message = messageCode.ToString();
            }

            var uri = new Uri(SitesInfo.Current.A4SurveyUrl);
            var model = new ErrorModel
            {
                Code = messageCode,
                Message = message,
                AcuityHost = uri.GetLeftPart(UriPartial.Authority)
            };
            return View("Error", model);
        }

        /// <summary>
        /// RedirectToUrl treats Value as the target URL; any other action shows the Error view with
        /// Value as the message and without an AcuityHost.
        /// </summary>
        private ActionResult HandleTermination(Termination termination)
        {
            return termination.Action == TerminationActions.RedirectToUrl
                ? Redirect(termination.Value)
                : View("Error", new ErrorModel
                    {
                        Code = termination.MessageCode,
                        Message = termination.Value
                    }
                );
        }

        /// <summary>
        /// Shows the Loading view. Its message is the client's default SurveyIsLoading text in the
        /// request language (default "en"), or the built-in resource text when the client cannot be
        /// found.
        /// </summary>
        private ActionResult DisplayLoadingPage(S2Request req, SurveyLoadingException ex)
        {
            Logger.Warning(string.Format("Survey id {0} for client id {1} cannot be accessed because it is being loaded into cache.", ex.SurveyId, ex.ClientId, ex.Version));

            string message;
            var client = ClientManager.Current.GetClient(ex.ClientId);
            if (client != null)
            {
                message = client.GetDefaultErrorMessage(MessageCodeType.SurveyIsLoading, req.Language ?? "en", req.SurveyId);
            }
            else
            {
                message = ErrorMessages.InvalidSurveyAccess_SurveyIsLoading;
            }

            var uri = new Uri(SitesInfo.Current.A4SurveyUrl);
            var model = new LoadingModel
            {
                Message = message,
                AcuityHost = uri.GetLeftPart(UriPartial.Authority),
                SurveyUrl = Request.Url.AbsoluteUri
            };
            return View("Loading", model);
        }
    }
}
