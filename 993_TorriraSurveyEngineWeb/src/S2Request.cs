/*
 * Reads S2-specific values from the current request on top of the base request helpers, and
 * rebuilds query strings for redirects. Mode, theme-editor flag and time zone offset fall back to
 * fixed defaults when a value is missing or does not parse. GetS2Arguments turns some of these
 * values into a query string, and GetLoadingRedirectArguments joins the route path, every incoming
 * query-string key and the ASP.NET session id into a relative URL. Values go through
 * GetRequestValue, whose request indexer also searches form, cookie and server variables, not only
 * the query string.
 */
using System.Collections.Generic;
using System.Linq;

using Evsano.API.Enums;

namespace Torrira.SurveyEngine.Web
{
    /// <summary>
    /// extend the standard SurveyEngineRequest helpers for handling some S2 specificity
    /// </summary>
    public class S2Request : SurveyEngineRequest
    {
        /// <summary>
        /// Routing is detected only when the survey identifier route value is present, not when any
        /// route value exists.
        /// </summary>
        protected override bool IsRoutingUrl => RouteData.Values.ContainsKey(RouteParameters.SurveyIdentifier);

        public override ProjectMode ProjectMode
        {
            get
            {
                byte mode;
                var modeString = GetRequestValue(Query.Parameters.ProjectMode);

                // An empty value, or one that is not a byte such as "abc" or "300", yields View.
                if (string.IsNullOrWhiteSpace(modeString) || !byte.TryParse(modeString, out mode))
                {
                    return ProjectMode.View;
                }

                // The parsed byte is cast straight to the enum, so "2" gives (ProjectMode)2.
                return (ProjectMode)mode;
            }
        }

        public string ErrorMessage
        {
            get
            {
                return GetRequestValue(Query.Parameters.ErrorMessage);
            }
        }
        public string ContainerHost
        {
            get
            {
                return GetRequestValue(Query.Parameters.ContainerHost);
            }
        }

        public override int BrowserTimeZoneOffset
        {
            get
            {
                int offset = 0;
                // TryParse leaves 0 on failure, so a missing or non-numeric "dtoffset" reads as no
                // offset.
                int.TryParse(GetRequestValue(Query.Parameters.BrowserTimeZoneOffset), out offset);
                return offset;
            }
        }

        /// <summary>
        /// Apply to both mode : preview and live
        /// </summary>
        public string DebugUILanguage
        {
            get
            {
                return GetRequestValue(Query.Parameters.DebugUILanguage);
            }
        }

        public string PageSessionId => GetRequestValue(Query.Parameters.PageSessionId);

        /// <summary>
        /// if true should show S2 settings when APP rendering
        /// </summary>
        public bool DisplayInThemeEditor
        {
            get
            {
                var editString = GetRequestValue(Query.Parameters.DisplayInThemeEditor);
                // Only "true" or "false", in any letter case, parse; anything else gives false.
                if (string.IsNullOrWhiteSpace(editString) || !bool.TryParse(editString, out bool edit))
                {
                    return false;
                }

                return edit;
            }
        }

        /// <summary>
        /// Get all S2 specifics URL parameters except token for survey project.
        /// Use for url also in preview mode (without SID)
        /// </summary>
        /// <returns>
        /// S2 URL suitable for rerouting
        /// </returns>
        public string GetS2Arguments()
        {
            var args = new List<string>();

            // Put any other S2 specifics url information here like survey language, debug mode, browser offset adjustment, etc
            ProjectMode mode = ProjectMode;
            // The theme-editor flag and debug language are only forwarded in View or Manage mode,
            // and DebugUILanguage is appended even when absent, e.g.
            // "?tedit=false&dlang=&ch=iframe".
            if (mode == ProjectMode.View || mode == ProjectMode.Manage)
            {
                args.Add(Query.Parameters.DisplayInThemeEditor + "=" + DisplayInThemeEditor.ToString().ToLower());
                args.Add(Query.Parameters.DebugUILanguage + "=" + DebugUILanguage);
                if (StartQuestionId != null)
                {
                    args.Add(string.Format("{0}={1}", Query.Parameters.StartQuestionId, StartQuestionId));
                }
            }
            if (ContainerHost != null)
            {
                args.Add(Query.Parameters.ContainerHost + "=" + ContainerHost);
            }

            // With no arguments the result is an empty string, so callers can append it to a URL
            // unchanged.
            return args.Count > 0 ? "?" + string.Join("&", args) : string.Empty;
        }

        public string GetLoadingRedirectArguments()
        {
            var parameters = new Dictionary<string, string>();
            var requestUrl = string.Empty;

            if (IsRoutingUrl)
            {
                // Builds a path such as "/12/survey-abc/"; GetRouteClientId throws
                // InvalidSurveyAccessException if the client route value is not an integer.
                requestUrl = $"/{GetRouteClientId()}/{GetRouteValue(RouteParameters.SurveyIdentifier)}/";
            }
            
            #region handle request parameters
            if (QueryString.HasKeys())
            {
                // Keys that are null, as from a bare "?flag", are skipped; the ContainsKey guard
                // keeps the first entry, and each value is URL-encoded.
                foreach (string queryStringKey in this.QueryString) //avoid duplicate keys
                {
                    if (queryStringKey != null && !parameters.ContainsKey(queryStringKey))
                    {
                        parameters.Add(queryStringKey, System.Web.HttpUtility.UrlEncode(GetRequestValue(queryStringKey)));
                    }
                }
            }

            // The indexer overwrites any incoming page session id with the current one, so this
            // entry is always present and the result always carries a query string.
            parameters[Query.Parameters.PageSessionId] = System.Web.HttpContext.Current.Session.SessionID; //used to avoid cookieless session EXCEPTION

            #endregion

            // Example: "/12/survey-abc/?m=1&vx-psid=abc123".
            string apndPrms = parameters.Select(x => x.Key + "=" + x.Value).ToArray() is var all && all.Length > 0 ? ("?" + string.Join("&", all)) : string.Empty;
            return requestUrl + apndPrms;
        }
    }
}
