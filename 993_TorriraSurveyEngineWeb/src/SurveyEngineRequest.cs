using System;
using System.Collections.Specialized;
using System.Web;
using System.Web.Routing;

using Evsano.API.Enums;
using Evsano.API.Exceptions.SurveyEngine;
using Evsano.API.SurveyEngine;
using Torrira.Diagnostic;
using Torrira.SurveyEngine.BLL;
using Torrira.SurveyEngine.BLL.ClientManagement;

namespace Torrira.SurveyEngine.Web
{
    /// <summary>
    /// Take the SE query string and build the token
    /// </summary>
    public class SurveyEngineRequest
    {
        /// <summary>
        /// Cached per instance, so repeated reads of ClientId and SurveyId parse the request only
        /// once.
        /// </summary>
        private int? clientId;
        private int? surveyId;

        /// <summary>
        /// Class to regroup query string keys used as logging reference.
        /// </summary>
        public static class ContextKey
        {
            public const string SurveyToken = "SurveyToken";
            public const string RequestStartLogItem = "RequestStartLogItem";
        }

        /// <summary>
        /// Regroup the hard coding of the queryString elements.
        /// </summary>
        public static class Query
        {
            /// <summary>
            /// Request parameter uses to create a survey token, or to fill a field from a scripted question type.
            /// </summary>
            public static class Parameters
            {
                /// <summary>
                /// Client ID context.
                /// </summary>
                public const string ClientId = "cid";

                /// <summary>
                /// Survey ID.
                /// </summary>
                public const string SurveyId = "sid";

                /// <summary>
                /// Survey URL.
                /// </summary>
                public const string SurveyUrl = "surveyUrl";

                /// <summary>
                /// Invitation ID context.
                /// </summary>
                public const string InvitationNumber = "inv";

                /// <summary>
                /// Distribution ID context.
                /// </summary>
                public const string DistributionId = "did";

                /// <summary>
                /// Global respondent pin.
                /// </summary>
                public const string RespondentPIN = "p";

                /// <summary>
                /// The id of current respondent.
                /// </summary>
                public const string RespondentId = "rid";

                /// <summary>
                /// The survey token (capsulate one or many context -invitation id, distribution id, respondents id). 
                /// </summary>
                public const string SurveyToken = "st";

                /// <summary>
                /// Survey type: Normal, Test, Preview (renamed ->) Production, Manage, View
                /// </summary>
                public const string ProjectMode = "m";

                /// <summary>
                /// Survey password if needed.
                /// </summary>
                public const string SurveyPassword = "w";

                /// <summary>
                /// Interface container: iframe, popup.
                /// </summary>
                public const string ContainerHost = "ch";

                /// <summary>
                /// Bool to use an URL importation or not.
                /// </summary>
                public const string UrlImport = "urlimport";

                /// <summary>
                /// string that contain questions that the user want to see in the URL importation (if you provide this one, you don't need the URL importation).
                /// </summary>
                public const string QuestionList = "questlist";

                /// <summary>
                /// Specify which start question to start for quick preview in Designer.
                /// </summary>
                public const string StartQuestionId = "sqid";

                /// <summary>
                /// the temporary session unique identifier (use in case of multi-tab. link with a static cookie. For things like Chinese etc).
                /// </summary>
                public const string SessionUniqueIdentifier = "tui";

                /// <summary>
                /// Set the context language of the sytem. Default should be the current language.
                /// </summary>
                public const string DefaultLanguage = "lang";

                /// <summary>
                /// Disposition code for the termination.
                /// </summary>
                public const string DispositionCode = "dc";

                /// <summary>
                /// Rendering mode (for example mobile).
                /// </summary>
                public const string RenderMode = "rm";

                /// <summary>
                /// If you don't want us to get the cookies detail of the browser, when the survey display (to avoid any data protection policy).
                /// </summary>
                public const string EnforceCookieless = "nocookie";

                /// <summary>
                /// Old plain text which is encrypted on EncryptedSurveyToken.
                /// </summary>
                public const string RawSurveyToken = "rst";

                /// <summary>
                /// The id of the question on which the respondent termination occured.
                /// </summary>
                public const string TerminationQuestionId = "tqid";

                /// <summary>
                /// Allow to disable the question.aspx redirection process after a POST. Use this only to turn white screen can we can not reproduce issue on user side.
                /// </summary>
                public const string AutoRedirectOnPOST = "arp";
                public const string SocialMediaTitle = "smt";

                /// <summary>
                /// set to true to display a warning message for respondent if the login failed (bad login or password)
                /// </summary>
                public const string LoginFailed = "lf";

                public const string ViewResponses = "vr";
                public const string Download = "download";

                public const string BrowserTimeZoneOffset = "dtoffset";

                /// <summary>
                /// Force debug languages ( like preview language and code)
                /// </summary>
                public const string DebugUILanguage = "dlang";

                public const string DisplayInThemeEditor = "tedit";
                public const string NavigateToQuestionId = "qid";
                public const string TimeZoneId = "tzid";
                public const string SAMLReturnFlag = "noses";
                public const string ErrorMessage = "em";

                /// <summary>
                /// Session ID of the page before redirection. Use to restaure session if cookieless is on
                /// Only use for preview debug question branching bug
                /// </summary>
                public const string PageSessionId = "vx-psid";
            }

            /// <summary>
            /// Keys use to hard code the post and hidden post field name of the query string or the post or hidden parameters
            /// </summary>
            public static class Fields
            {
                /// <summary>
                /// SurveyEngine query string token field name.
                /// </summary>
                public const string SEURL = "SEURL";

                /// <summary>
                /// When the survey was generated(HTML). To ensure the answers correspond to the current settings (datavalidation date).
                /// </summary>
                public const string GenerationTimestamp = "GenerationTimestamp";

                /// <summary>
                /// When in loop or grid (context's multiple entries).
                /// </summary>
                public const string Matrix = "Matrix";

                /// <summary>
                /// All respondents's answers serialization to JSON (only useful in preview mode, DoublePostback).
                /// </summary>
                public const string RespondentAnswers = "RespondentAnswers";

                /// <summary>
                /// In order to compare our server time and adapt the question date time validation depending on browser time.
                /// </summary>
                public const string BrowserTimeZoneOffset = "BrowserTimeZoneOffset";
            }
        }

        /// <summary>
        /// Keys use to create the routes. Store as constant for singularity.
        /// </summary>
        public static class RouteParameters
        {
            /// <summary>
            /// Client context route name.
            /// </summary>
            public const string ClientId = "rcid";

            /// <summary>
            /// Survey identifier route name.
            /// </summary>
            public const string SurveyIdentifier = "rsid";
        }

        /// <summary>
        /// Shortcut return the current S2 http context Request property.
        /// </summary>
        HttpRequest Request => HttpContext.Current.Request;

        /// <summary>
        /// Shortcut return the current RouteData information in http context.
        /// </summary>
        protected RouteData RouteData => HttpContext.Current.Request.RequestContext.RouteData;

        /// <summary>
        /// Expose the current http http context token
        /// </summary>
        public SurveyToken SurveyToken => (SurveyToken)HttpContext.Current.Items[ContextKey.SurveyToken];

        /// <summary>
        /// Is the current url use the routing model.
        /// </summary>
        protected virtual bool IsRoutingUrl => RouteData.Values.Count > 0;

        /// <summary>
        /// Retrieve the client id from the current route data. 
        /// If null or invalid : exit product and process by throwing InvalidSurveyAccessException
        /// </summary>
        /// <returns>The client id.</returns>
        protected int GetRouteClientId()
        {
            // Any failure, including a missing route value, becomes InvalidSurveyAccessException
            // with InvalidArguments.
            try
            {
                //Ne pas utiliser GetRouteValue(key).ToString(); car s'il est null il fera une erreur de type EXCEPTION_NULL_REFERENCE
                return int.Parse(GetRouteValue(RouteParameters.ClientId));
            }
            catch (Exception e)
            {
                Logger.Error(e);
                throw new Evsano.API.Exceptions.SurveyEngine.InvalidSurveyAccessException(InvalidSurveyAccessException.ExceptionReason.InvalidArguments);
            }
        }

        /// <summary>
        /// 
        /// Version of <c>GetRouteClientId</c> which doesn't throw exception when invalid
        /// </summary>
        /// <param name="clientId">out parameter</param>
        /// <returns>True if client has been found (valid), false if nothing</returns>
        protected bool TryGetRouteClientId(out int clientId)
        {
            clientId = 0;

            try
            {
                // A missing key yields a null value with true from TryGetRouteValue, which
                // int.TryParse then rejects.
                return TryGetRouteValue(RouteParameters.ClientId, out string value) && int.TryParse(value, out clientId);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Retrieve a string value from the current route data from a key. 
        /// If null or invalid : exit product and process by throwing InvalidSurveyAccessException
        /// </summary>
        /// <param name="key">The key to the route data dictionary.</param>
        /// <returns>The value.</returns>
        protected string GetRouteValue(string key)
        {
            try
            {
                // A missing key gives null rather than an exception; a non-string value fails the
                // cast and throws.
                return (string)RouteData.Values[key];
            }
            catch (Exception e)
            {
                Logger.Error(e);
                throw new Evsano.API.Exceptions.SurveyEngine.InvalidSurveyAccessException(InvalidSurveyAccessException.ExceptionReason.InvalidArguments);
            }
        }

        /// <summary>
        /// 
        /// Version of <c>GetRouteValue</c> which doesn't throw exception when invalid
        /// </summary>
        /// <param name="key">The key to the route data dictionary</param>
        /// <param name="value">The value</param>
        /// <returns>True if value is found (valid), false if nothing</returns>
        protected bool TryGetRouteValue(string key, out string value)
        {
            try
            {
                value = (string)RouteData.Values[key];
                return true;
            }
            catch (Exception)
            {
                value = null;
                return false;
            }
        }

        /// <summary>
        /// Retrieve a string value from the Request (query string) from a key. 
        /// </summary>
        /// <param name="key">The key to the Request dictionary.</param>
        /// <returns>The value.</returns>
        protected string GetRequestValue(string _key)
        {
            try
            {
                // Request[key] searches query string, form, cookies and server variables, not only
                // the query string.
                return Request[_key];

            }
            catch (Exception e)
            {
                Logger.Error(e);
                throw new Evsano.API.Exceptions.SurveyEngine.InvalidSurveyAccessException(InvalidSurveyAccessException.ExceptionReason.InvalidArguments);
            }
        }

        /// <summary>
        /// Retrieve a typed value from the Request (query string) from a key.
        /// </summary>
        /// <typeparam name="T">The type to convert the query string value.</typeparam>
        /// <param name="key">The key to the Request dictionary.</param>
        /// <returns>The typed value.</returns>
        private T GetRequestValue<T>(string key)
        {
            try
            {
                // Conversion failures are turned into InvalidSurveyAccessException with
                // InvalidArguments.
                return Request.GetParam<T>(key);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                throw new Evsano.API.Exceptions.SurveyEngine.InvalidSurveyAccessException(InvalidSurveyAccessException.ExceptionReason.InvalidArguments);
            }
        }

        private bool TryGetRequestValue<T>(string key, out T value)
        {
            try
            {
                // Errors give false with the default value instead of throwing.
                return Request.TryGetParam(key, out value);
            }
            catch (Exception)
            {
                value = default(T);
                return false;
            }
        }

        /// <summary>
        /// Current URL.
        /// </summary>
        public Uri Url => Request.Url;

        /// <summary>
        /// Current Cookies collection.
        /// </summary>
        public HttpCookieCollection Cookies => Request.Cookies;

        /// <summary>
        /// Return the client id. Look at the token first. if no token, look at new routing. else, look at old code with cid.
        /// </summary>
        public int ClientId
        {
            get
            {
                // Routing wins over the token, and the token wins over the "cid" parameter.
                if (!clientId.HasValue)
                {
                    if (IsRoutingUrl)
                    {
                        clientId = GetRouteClientId();
                    }
                    else
                    {
                        // Without a token, a missing or bad "cid" throws
                        // InvalidSurveyAccessException.
                        clientId = SurveyToken != null ? SurveyToken.ClientId : GetRequestValue<int>(Query.Parameters.ClientId);
                    }
                }

                return clientId.Value;
            }
        }

        /// <summary>
        /// 
        /// Version of <c>ClientId</c> which doesn't throw exception when it is invalid
        /// </summary>
        /// /// <param name="clientId">out parameter</param>
        /// <returns>True if client has been found (valid), false if nothing</returns>
        public bool TryGetClientId(out int clientId)
        {
            // A cached value is returned even when it came from a different source than a fresh
            // lookup would use.
            if (this.clientId.HasValue)
            {
                clientId = this.clientId.Value;
                return true;
            }

            if (IsRoutingUrl)
            {
                // Unlike ClientId, the result is not cached here.
                return TryGetRouteClientId(out clientId);
            }
            else if (SurveyToken != null)
            {
                clientId = SurveyToken.ClientId;
                return true;
            }
            else
            {
                return TryGetRequestValue(Query.Parameters.ClientId, out clientId);
            }
        }

        /// <summary>
        /// Get the survey id. Look at the token first. if no token, look at new routing. else, look at old code with sid.
        /// </summary>
        public int SurveyId
        {
            get
            {
                if (!surveyId.HasValue)
                {
                    if (IsRoutingUrl)
                    {
                        // The survey identifier in the route is resolved to a numeric id through
                        // the client, which needs ClientId to succeed first.
                        surveyId = ClientManager.Current.GetClient(ClientId).GetSurveyIdByIdentifier(GetRouteValue(RouteParameters.SurveyIdentifier));
                        // Zero means the identifier is unknown for that client.
                        if (surveyId == 0)
                        {
                            throw new Evsano.API.Exceptions.SurveyEngine.InvalidSurveyAccessException(InvalidSurveyAccessException.ExceptionReason.InvalidArguments);
                        }
                    }
                    else
                    {
                        surveyId = SurveyToken != null ? SurveyToken.SurveyId : GetRequestValue<int>(Query.Parameters.SurveyId);
                    }
                }

                return surveyId.Value;
            }
        }

        /// <summary>
        /// SurveyToken is Expected that the client is on the same DateTime (server & client)
        /// Used to valid that Answers send by User are linked and belong to valid session's DateTime.
        /// </summary>
        public DateTime GenerationTimestamp
        {
            get
            {
                long time = 0;
                // Missing or bad input gives 0 ticks, which is DateTime.MinValue.
                long.TryParse(GetRequestValue(Query.Fields.GenerationTimestamp), out time);
                return new DateTime(time);
            }
        }

        /// <summary>
        /// In order to compare our server time and adapt the question date time validation depending on browser time.
        /// </summary>
        public virtual int BrowserTimeZoneOffset
        {
            get
            {
                int offset = 0;
                // Reads the posted field name "BrowserTimeZoneOffset"; S2Request reads the
                // "dtoffset" query parameter instead.
                int.TryParse(GetRequestValue(Query.Fields.BrowserTimeZoneOffset), out offset);
                return offset;
            }
        }

        public string TimeZoneId
        {
            get
            {
                return GetRequestValue(Query.Parameters.TimeZoneId);
            }
        }

        /// <summary>
        /// The current language (System.Globalization.CultureInfo format).
        /// </summary>
        public string Language
        {
            get
            {
                return GetRequestValue(Query.Parameters.DefaultLanguage);
            }
        }

        /// <summary>
        /// System.Globalization.CultureInfo of the (current) browser.
        /// </summary>
        public string[] UserLanguages
        {
            get
            {
                return Request.UserLanguages;
            }
        }

        /// <summary>
        /// To avoid multiple session creation issue when token generation process is too long.
        /// Workaround : sessionCreationIdentifier is generated at login jump. Allow to not regenerate token and session on each first request. Useful in loop.
        /// </summary>
        public string SessionCreationUniqueIdentifier
        {
            get
            {
                return GetRequestValue(Query.Parameters.SessionUniqueIdentifier);
            }
        }

        public bool IsMobileModeEnforced
        {
            get
            {
                return (String.Equals(GetRequestValue(Query.Parameters.RenderMode), "mobile", StringComparison.InvariantCultureIgnoreCase));
            }
        }


        /// <summary>
        /// Survey type: Normal, Test, Preview (renamed ->) Production, Manage, View
        /// </summary>
        public virtual ProjectMode ProjectMode
        {
            get
            {
                // TryParse sets mode to 0 on failure, so the initial 2 is never the result;
                // missing or bad input gives mode 0.
                byte mode = 2;

                byte.TryParse(GetRequestValue(Query.Parameters.ProjectMode), out mode);

                return (ProjectMode)mode;
            }
        }

        /// <summary>
        /// Never null: falls back to an empty string.
        /// </summary>
        public string RespondentPin => (SurveyToken != null ? SurveyToken.Pin : GetRequestValue(Query.Parameters.RespondentPIN)) ?? string.Empty;

        /// <summary>
        /// Respondent identifier if already created or present in a invitation.
        /// </summary>
        public int RespondentId => SurveyToken != null ? SurveyToken.RespondentId : GetRequestValue<int>(Query.Parameters.RespondentId);

        /// <summary>
        /// Get the invitation ID (usually from an invitation email).
        /// </summary>
        public int InvitationIdentifier => SurveyToken != null ? SurveyToken.InvitationId : GetRequestValue<int>(Query.Parameters.InvitationNumber);

        /// <summary>
        /// Get the distribution ID (usually a URL for 'quotaline', 'PRP' or 'intercept' etc...).
        /// </summary>
        public int DistributionId => SurveyToken != null ? SurveyToken.DistributionId : GetRequestValue<int>(Query.Parameters.DistributionId);

        /// <summary>
        /// Uses the throwing helper, so a conversion error becomes InvalidSurveyAccessException.
        /// </summary>
        public string SocialMediaTitle => SurveyToken != null ? SurveyToken.SocialMediaTitle : GetRequestValue<string>(Query.Parameters.SocialMediaTitle);

        /// <summary>
        /// Get the survey password (password to pass the protection page).
        /// </summary>
        public string SurveyPassword => GetRequestValue(Query.Parameters.SurveyPassword);

        /// <summary>
        /// In URL-importation mode.
        /// </summary>
        public bool UrlImport => GetRequestValue<int>(Query.Parameters.UrlImport) == 1;

        public string QuestionList => GetRequestValue(Query.Parameters.QuestionList);

        /// <summary>
        /// In URL-Importation mode.
        /// </summary>
        public string GetUrlVariableAnswer(string variableName)
        {
            return GetRequestValue(variableName);
        }

        /// <summary>
        /// True if the previous session key value of a New Respondent should be stored in a cookie
        /// False if the previous session key value of a New Respondent should be reset. 
        /// </summary>
        public bool EnforceCookieLessSession =>
                this.GetRequestValue(Query.Parameters.EnforceCookieless) != null || //command via query string -> cookieless forced by requested URL
                (SurveyHttpContext.Current.Project != null && SurveyHttpContext.Current.Project.Settings.AllowSaveNContinue == Evsano.API.Settings.AllowSaveNContinueOptions.Off); //command via survey is no saveNexit -> cookieless forced by survey

        /// <summary>
        /// Generally used when the termination is forced from URL. Set by another system (sample supplier for example).
        /// </summary>
        public DispositionCode? DispositionCode
        {
            get
            {
                int code;
                // The int is truncated to a byte before the cast, so 256 becomes 0 and 300 becomes
                // 44.
                return int.TryParse(GetRequestValue(Query.Parameters.DispositionCode), out code) ? new DispositionCode?((DispositionCode)(byte)code) : null;
            }
        }

        public int? TerminationQuestionId
        {
            get
            {
                int p;
                return int.TryParse(GetRequestValue(Query.Parameters.TerminationQuestionId), out p) ? new int?(p) : null;
            }
        }

        /// <summary>
        /// True when login problem (bad login or password) else False.
        /// </summary>
        public bool AuthentificationFailed
        {
            get
            {
                bool login = false;
                // Anything but a parsable "true" or "false" counts as not failed.
                bool.TryParse(Request[Query.Parameters.LoginFailed], out login);
                return login;
            }
        }

        /// <summary>
        /// The previous error message.
        /// </summary>
        public int? ErrorCode
        {
            get
            {
                int errorCode;
                return int.TryParse(Request["ErrorCode"], out errorCode) ? new int?(errorCode) : null;
            }
        }

        /// <summary>
        /// Used in Error.aspx.
        /// </summary>
        public int? ErrorReasonCode
        {
            get
            {
                int errorReason;
                return int.TryParse(Request["R"], out errorReason) ? new int?(errorReason) : null;
            }
        }

        public int? TranslatableErrorReasonCode
        {
            get
            {
                int errorReason;
                return int.TryParse(Request["TR"], out errorReason) ? new int?(errorReason) : null;
            }
        }

        /// <summary>
        /// Specify the question where user will come back in preview mode scripting question.
        /// </summary>
        public int? StartQuestionId
        {
            get
            {
                int startQuestionId;
                return int.TryParse(Request[Query.Parameters.StartQuestionId], out startQuestionId) ? new int?(startQuestionId) : null;
            }
        }

        /// <summary>
        /// Are we allowed to auto redirect the user after a POST
        /// </summary>
        public bool AutoRedirectOnPOST
        {
            get
            {
                // Auto redirect is on unless the "arp" key is present with any value.
                return GetRequestValue(Query.Parameters.AutoRedirectOnPOST) == null;
            }
        }

        public bool ViewResponses
        {
            get
            {
                // Only the exact text "1" enables it.
                return GetRequestValue(Query.Parameters.ViewResponses) == "1";
            }
        }

        public bool Download
        {
            get
            {
                return GetRequestValue(Query.Parameters.Download) == "1";
            }
        }

        public string SurveyURL
        {
            get
            {
                return Request[Query.Parameters.SurveyUrl];
            }
        }

        public NameValueCollection QueryString
        {
            get { return Request.QueryString; }
        }

        /// <summary>
        /// Return the question id to be naviguated to render. If null, default question let be displayed.
        /// </summary>
        public int? NavigateToBlockWithQuestionId
        {
            get
            {
                int qid;
                return int.TryParse(Request[Query.Parameters.NavigateToQuestionId], out qid) ? new int?(qid) : null;
            }
        }
    }
}
