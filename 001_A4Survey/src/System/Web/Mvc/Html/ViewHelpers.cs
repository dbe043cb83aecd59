/*
 * Supplies static helpers that views call to build links to related sites, read configuration and
 * license flags, convert stored UTC times into the session's time zone, and assemble HTML
 * attribute sets and a validation summary. Most URL helpers read SitesInfo.Current and fall back
 * to fixed local addresses when a value is absent. The time and help helpers read the current
 * session's time zone and language through Context.Current, so they depend on the per-request
 * context being set up.
 */
using A4Survey;
using A4Survey.StateManagement;
using Evsano.API.Enums.Client;
using Evsano.Data;
using Evsano.Framework.Configuration;
using Evsano.Framework.StateManagement;
using Evsano.Utilities;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Web.Routing;

namespace System.Web.Mvc.Html
{
    public static class ViewHelpers
    {
        /// <summary>
        /// Fallbacks used by GetTorriraHelpBaseUrl when the assembly version gives no usable tag or
        /// the help settings are missing.
        /// </summary>
        public const string DefaultHelpVersion = "v610";
        public const string DefaultHelpURL = "https://help.example/";
        public const string DefaultHelpApplicationName = "torrira-online";

        public static string GetSurveyEngineBaseUrl()
        {
            return SitesInfo.Current.A4SurveyEngineUrl;
        }

        public static string GetS2BaseUrl()
        {
            return SitesInfo.Current.S2Url;
        }

        public static string GetSurveyEngineSafeSchemeUrl()
        {
            return SitesInfo.Current.A4SurveyEngineUrl.Replace("http:", HttpContext.Current.Request.Url.Scheme + ":");
        }

        public static string GetSurveyEngineUrl(int surveyId)
        {
            return DataContext.Current.Survey.GetSurveyLink(surveyId);
        }

        public static string GetApplicationBaseUrl()
        {
            // A local development address is returned when SitesInfo has no URL configured.
            if (SitesInfo.Current.A4SurveyUrl != null)
                return SitesInfo.Current.A4SurveyUrl;

            return "http://localhost:5025/";
        }

        public static string GetTorriraHelpBaseUrl(string applicationName = DefaultHelpApplicationName)
        {
            string[] versionTags = GetApplicationVersion().Split('.');
            var defaultHelpVersion = ConfigManager.ApplicationConfig.GetString("TorriraHelp_ApplicationVersion", DefaultHelpVersion);
            var applicationVersion = versionTags == null || versionTags.Length < 2 || versionTags[0] == "0" ? defaultHelpVersion : $"v{versionTags[0]}{versionTags[1]}";
            var helpUrl = ConfigManager.ApplicationConfig.GetString("TorriraHelp_BaseUrl", DefaultHelpURL);
            // With version "v61" and the default name, the path is torrira-online-v61- followed by
            // the session language and /Default.htm, appended to the configured base URL.
            return $"{helpUrl}{applicationName}-{applicationVersion}-{Context.Current.Session.Language}/Default.htm";
        }

        public static string GetReportingBaseUrl()
        {
            // A local development address is returned when no reporting URL is configured.
            if (SitesInfo.Current.ReportingUrl != null)
                return SitesInfo.Current.ReportingUrl;

            return "http://localhost:4700/";
        }

        public static string GetApplicationVersion()
        {
            // Reads the file version resource of the executing assembly, not its assembly version.
            return FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;
        }

        /// <summary>
        /// Converts given datetime to session timezone, if it has value
        /// </summary>
        /// <typeparam name="TModel"></typeparam>
        /// <param name="htmlHelper"></param>
        /// <param name="expression"></param>
        /// <returns></returns>
        public static DateTime? LocalDateTimeFor<TModel>(this HtmlHelper<TModel> htmlHelper, Expression<Func<TModel, DateTime?>> expression)
        {
            // The model value is taken to be UTC; a null has nothing to convert and is returned as
            // it is.
            DateTime? utcDate = (DateTime?)ModelMetadata.FromLambdaExpression(expression, htmlHelper.ViewData).Model;
            if (utcDate.HasValue)
            {
                return TimeZoneInfo.ConvertTimeFromUtc(utcDate.Value, Context.Current.Session.TimeZone);
            }

            return utcDate;
        }

        /// <summary>
        /// Converts given datetime to session timezone
        /// </summary>
        /// <typeparam name="TModel"></typeparam>
        /// <param name="htmlHelper"></param>
        /// <param name="expression"></param>
        /// <returns></returns>
        public static DateTime LocalDateTimeFor<TModel>(this HtmlHelper<TModel> htmlHelper, Expression<Func<TModel, DateTime>> expression)
        {
            DateTime utcDate = (DateTime)ModelMetadata.FromLambdaExpression(expression, htmlHelper.ViewData).Model;

            // The non-nullable overload converts unconditionally.
            return TimeZoneInfo.ConvertTimeFromUtc(utcDate, Context.Current.Session.TimeZone);
        }

        public static bool HasFeature(FeatureType feature)
        {
            return DataContext.Current.License.HasFeature(feature);
        }

        public static string DisplayRoundedFor<TModel>(this HtmlHelper<TModel> html, Expression<Func<TModel, double?>> expression, int decimals = 2)
        {
            var metadata = ModelMetadata.FromLambdaExpression(expression, html.ViewData);
            string result = string.Empty;
            var value = metadata.Model;
            if (value != null)
                result = ((double)value).ToString("#.##");
            return result;
        }

        public static MvcHtmlString CurrentItemId(this HtmlHelper helper, string currentItemName)
        {
            MvcHtmlString result = MvcHtmlString.Empty;

            // Emits a hidden input named after the route key so the current item's id posts back
            // with the form; nothing is emitted when the route lacks that key.
            if (helper.ViewContext.RouteData.Values.ContainsKey(currentItemName))
            {
                result = helper.Hidden(currentItemName, helper.ViewContext.RouteData.Values[currentItemName]);
            }

            return result;
        }

        public static MvcHtmlString GetUtcOffset(this HtmlHelper helper)
        {
            DateTimeOffset utcOffset = new DateTimeOffset(DateTime.UtcNow, TimeSpan.Zero);
            // Uses the session time zone's offset at the current instant, so daylight saving is
            // applied: a zone at UTC+5:30 gives "330", and one at UTC-5 gives "-300".
            return MvcHtmlString.Create(Convert.ToString(Context.Current.Session.TimeZone.GetUtcOffset(utcOffset).TotalMinutes));
        }

        public static object GetHtmlAttributes(this HtmlHelper html, bool @readonly)
        {
            object result;
            // True yields an object that renders readonly="readonly"; false yields one that adds
            // no attributes.
            if (@readonly)
                result = new { @readonly = "readonly" };
            else
                result = new { };
            return result;
        }

        public static object GetHtmlAttributes(this HtmlHelper html, bool @readonly, bool disabled)
        {
            return GetHtmlAttributes(html, string.Empty, @readonly, disabled);
        }

        public static object GetHtmlAttributes(this HtmlHelper html, string cssClass, bool @readonly = false, bool disabled = false, string placeholder = null)
        {
            object result;
            // Only one extra attribute is added, with readonly taking precedence over disabled and
            // disabled over placeholder. For example, readonly together with a placeholder drops
            // the placeholder.
            if (@readonly)
                result = new { @class = cssClass, @readonly = "readonly" };
            else if (disabled)
                result = new { @class = cssClass, @disabled = "disabled" };
            else if (!String.IsNullOrWhiteSpace(placeholder))
                result = new { @class = cssClass, @placeholder = placeholder };
            else
                result = new { @class = cssClass };

            return result;
        }

        public static RouteValueDictionary GetHtmlAttributesForDisableable(this HtmlHelper html, string cssClass, bool disabled = false, object htmlAttributes = null)
        {
            RouteValueDictionary retVal = null;

            if (htmlAttributes != null)
                retVal = HtmlHelper.AnonymousObjectToHtmlAttributes(htmlAttributes);
            else
                retVal = new RouteValueDictionary();

            // Appends cssClass to any existing class, so "btn" plus "wide" gives "btn wide"; with
            // no existing class the result starts with a space, as in " wide".
            retVal["class"] = string.Format("{0} {1}", retVal["class"], cssClass);

            if (disabled)
                retVal.Add("disabled", "disabled");

            return retVal;
        }

        public static RouteValueDictionary GetHtmlAttributesForDisableable(this HtmlHelper html, bool disabled, object htmlAttributes = null)
        {
            return GetHtmlAttributesForDisableable(html, string.Empty, disabled, htmlAttributes);
        }

        public static MvcHtmlString ValidationSummaryForXSS(this HtmlHelper html, bool excludePropertyErrors, string validationMessage = null)
        {
            string errors = "";

            if (!html.ViewData.ModelState.IsValid)
            {
                var modelStateKeys = html.ViewData.ModelState.Keys;

                if (excludePropertyErrors)
                {
                    //Only select cross-model errors
                    modelStateKeys = modelStateKeys.Where(x => string.IsNullOrEmpty(x)).ToList();
                }

                foreach (var modelState in modelStateKeys)
                {
                    var modelErrors = html.ViewData.ModelState[modelState].Errors;
                    foreach (var modelError in modelErrors)
                    {
                        // Each message is HTML-encoded before it is placed in its list item.
                        errors += string.Format("<li>{0}</li>", html.Encode(modelError.ErrorMessage));
                    }
                }

                // Nothing is rendered when the model state is valid, or when filtering left no
                // errors and no validationMessage was passed.
                if (!string.IsNullOrEmpty(errors) || !string.IsNullOrEmpty(validationMessage))
                {
                    return MvcHtmlString.Create(string.Format(@"<div class=""validation-summary-errors"" data-valmsg-summary=""true""><span>{0}</span><ul>{1}</ul></div>", validationMessage, errors));
                }
            }

            return MvcHtmlString.Empty;
        }

        public static bool EnableTelemetry()
        {
            // Defaults to false when the setting is missing; EvsanoConfig reads the same setting
            // to turn telemetry off.
            return ConfigManager.ApplicationConfig.GetBoolean("EnableTelemetry", false);
        }

        public static string GetInstrumentationKey()
        {
            // Taken from the active TelemetryConfiguration rather than from application settings.
            return Microsoft.ApplicationInsights.Extensibility.TelemetryConfiguration.Active.InstrumentationKey;
        }

        public static bool EnableWebAnalytics()
        {
            return ConfigManager.ApplicationConfig.GetBoolean("EnableWebAnalytics", false);
        }

        public static string GetWebAnalyticsUrl()
        {
            // Falls back to a built-in analytics address when WebAnalyticsUrl is not set.
            return ConfigManager.ApplicationConfig.GetString("WebAnalyticsUrl", "//analytics.example/matomo/");
        }

        /// <summary>
        /// Enables features to modify the Theme Editor tool in A4S only for clients that have this toggle enabled in Commandcenter.
        /// </summary>
        /// <returns></returns>
        public static bool IsThemeEditorModEnabled()
        {
            // Reads the EnableThemeEditorMod client setting for the session's client, defaulting
            // to false.
            return DataContext.Get(Context.Current.Session.ClientId).Configuration.GetClientSetting(Evsano.API.Enums.Security.FeatureToggleKey.EnableThemeEditorMod.ToString(), false);
        }
    }
}
