/*
 * Builds base URLs for the application's web parts. Initialize must run first to create the single
 * instance read through Current. Most URLs come from configuration templates filled with the
 * current request's scheme and host. When a debugger or debug mode is active and the host contains
 * "localhost", debug variables take their place. The survey engine URLs first try a per-client URL
 * from the system database, cached per client id, with its path ending normalized. They fall back
 * to configuration when that URL is empty.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using Torrira.StateManagement;
using Evsano.API.Exceptions;
using Evsano.Framework.Configuration;
using System.DirectoryServices.AccountManagement;

namespace Evsano.Data
{
	public class SitesInfo
	{
		/// <summary>
		/// Filled with the client id, giving one cache entry per client.
		/// </summary>
		private const string SurveyEngineUrlCacheKey = "SEURL_Client{0}";

        private IContextInfoProvider contextInfo;

        /// <summary>
        /// Cache for per-client engine URLs, configured with a 45-minute Delay.
        /// </summary>
        private CacheManager.ICacheManager a4SurveyEngineUrls;

		/// <summary>
		/// Current stays null until this runs.
		/// </summary>
		public static void Initialize(IContextInfoProvider contextInfoProvider)
		{
			Current = new SitesInfo(contextInfoProvider);
		}

		public static SitesInfo Current { get; private set; }

		protected SitesInfo(IContextInfoProvider contextInfoProvider)
		{
            this.contextInfo = contextInfoProvider;

            this.a4SurveyEngineUrls = new CacheManager.WebCacheManager() { Delay = TimeSpan.FromMinutes(45) };
        }

		public virtual string A4SurveyUrl
		{
			get
			{
                return InitializeA4SurveyFromConfig();
            }
		}

		public virtual string GetSurveyEngineUrl(bool useS2)
		{
            return useS2 ? this.S2Url : this.A4SurveyEngineUrl;
        }

		private string GetClientSurveyEngineUrl(bool useS2)
		{
			string toReturn;
			// With a debugger attached and a localhost host, fixed local ports are returned
			// without touching the cache or the database.
			if (System.Diagnostics.Debugger.IsAttached && HttpContext.Current != null && HttpContext.Current.Request.Headers["host"].ToLower().Contains("localhost"))
			{
				if (useS2)
					toReturn = "http://localhost:5252/";
				else
					toReturn = "http://localhost:4262/";
			}
			else
			{
				// The client's stored URL is normalized through UriBuilder. An empty stored URL,
				// or a client the database does not return, yields an empty string.
				toReturn = this.a4SurveyEngineUrls.RetrieveOrGenerateCacheResult(string.Format(SurveyEngineUrlCacheKey, this.contextInfo.ClientId), (k) =>
				{
					try
					{
						var url = DataContext.System.GetClient(contextInfo.ClientId, true).SurveyEngineURL;
						return !string.IsNullOrEmpty(url) ? new UriBuilder(url).Uri.ToString() : string.Empty;
					}
					catch (Evsano.API.Exceptions.InvalidClientIdException)
					{ /*this throws when the database does not return a record*/
						return string.Empty;
					}
				});

				if (!string.IsNullOrEmpty(toReturn))
				{
					if (useS2)
					{
						if (!toReturn.EndsWith("/")) toReturn += "/";
						if (toReturn.ToUpper().EndsWith("/SE/")) toReturn = toReturn.Substring(0, toReturn.Length - 3);
						if (!toReturn.ToUpper().EndsWith("S2/")) toReturn += "S2/";
					}
					else
					{
						if (!toReturn.EndsWith("/")) toReturn += "/";
						if (toReturn.ToUpper().EndsWith("/S2/")) toReturn = toReturn.Substring(0, toReturn.Length - 3);
						if (!toReturn.ToUpper().EndsWith("SE/")) toReturn += "SE/";
					}
				}
			}
			return toReturn;
		}

		public virtual string A4SurveyEngineUrl
		{
			get
			{
				// An empty client URL falls back to the configured template.
				var url = this.GetClientSurveyEngineUrl(false);
				if (!string.IsNullOrEmpty(url))
					return url;

				return this.InitializeA4SurveyEngineFromConfig();
			}
		}

		public virtual string S2Url
		{
			get
			{
				var url = this.GetClientSurveyEngineUrl(true);
				if (!string.IsNullOrEmpty(url))
					return url;

				return this.InitializeS2FromConfig();
			}
		}

		public virtual string A4WebAPIUrl
		{
			get
			{
				string url = ConfigManager.ApplicationConfig.GetString("Evsano_WebAPIUrl", "{0}://{1}/");
				if (!url.EndsWith("/")) url += "/";
				// Placeholder {0} takes the request scheme and {1} the Host header. Without an
				// HTTP context the template is returned unformatted.
				url = HttpContext.Current == null ? url : string.Format(url,
					HttpContext.Current.Request.Url.Scheme,
					HttpContext.Current.Request.Headers["host"]);

				return url;
			}
		}

		public virtual string ReportingUrl
		{
			get { return InitializeReportingFromConfig(); }
		}

		public virtual string QuestionnaireManagerServiceUrl
		{
			get { return InitializeQuestionnaireManagerServiceFromConfig(); }
		}

		public virtual string CommandCenterAPIUrl
		{
			get { return InitializeCommandCenterAPIUrlFromConfig(); }
		}

		public virtual string WordImportUrl
		{
			get { return InitializeWordImportUrlFromConfig(); }
		}

		private string InitializeA4SurveyFromConfig()
		{
			string url = ConfigManager.ApplicationConfig.GetString("Evsano_BaseUrl", "{0}://{1}/");
			if (!url.EndsWith("/")) { url += "/"; }

			if (HttpContext.Current != null)
			{
				if (System.Diagnostics.Debugger.IsAttached || HttpContext.Current.IsDebuggingEnabled)
				{
					//we are on our machine, avoid going in DB for info
					if (HttpContext.Current.Request.Headers["host"].ToLower().Contains("localhost"))
					{
						url = ApplicationInformation.GetDebugVariable("Debug_Evsano_Url", "http://localhost:5025/");
						return url;
					}
				}

				// Unlike the other builders, this one prefers the X-Forwarded-Proto and
				// X-Forwarded-Host headers when they are present.
				var scheme = string.IsNullOrEmpty(HttpContext.Current.Request.Headers["X-Forwarded-Proto"]) ? HttpContext.Current.Request.Url.Scheme : HttpContext.Current.Request.Headers["X-Forwarded-Proto"];
				var host = string.IsNullOrEmpty(HttpContext.Current.Request.Headers["X-Forwarded-Host"]) ? HttpContext.Current.Request.Headers["host"] : HttpContext.Current.Request.Headers["X-Forwarded-Host"];
				url = string.Format(url, scheme, host);
			}

			return url;
		}

		public string InitializeA4SurveyEngineFromConfig()
		{
			const string debugUrl = "http://localhost:4262/SurveyEngine/";
			return this.InitializeUrlFromConfig("SurveyEngine_Url", "Debug_SurveyEngine_Url", debugUrl, "SurveyEngine");
		}

		public string InitializeS2FromConfig()
		{
			const string debugUrl = "http://localhost:5252";
			return this.InitializeUrlFromConfig("S2_Url", "Debug_S2_Url", debugUrl, "S2");
		}

		public string InitializeReportingFromConfig()
		{
			const string debugUrl = "http://localhost:4700/Torrira.Reporting.Web/";
			const string additional = "Reporting";
			return this.InitializeUrlFromConfig("Reporting_BaseUrl", "Debug_Reporting_Url", debugUrl, additional);
		}

		public string InitializeQuestionnaireManagerServiceFromConfig()
		{
			const string debugUrl = "http://localhost:1436/Torrira.WebService.DataManager/QuestionnaireManagerService.asmx";
			const string additional = "Torrira.WebService.DataManager/QuestionnaireManagerService.asmx";
			// The trailing slash added by the shared builder is removed here, since this URL ends
			// at a service endpoint.
			return this.InitializeUrlFromConfig("QuestionnaireManagerService_BaseUrl", "Debug_QuestionnaireManagerService_Url", debugUrl, additional).TrimEnd('/');
		}

		public string InitializeWordImportUrlFromConfig()
		{
			const string debugUrl = "http://localhost:5000/";
			const string additional = "Torrira.WordImport";
			return this.InitializeUrlFromConfig("WordImport_BaseUrl", "Debug_WordImport_BaseUrl", debugUrl, additional);
		}

		private string InitializeUrlFromConfig(string key, string debugKey, string debugDefaultValue, string additionalValue)
		{
			string url = ConfigManager.ApplicationConfig.GetString(key, "{0}://{1}/{2}/");
			if (!url.EndsWith("/")) url += "/";

			if (HttpContext.Current != null)
			{
				if (System.Diagnostics.Debugger.IsAttached || HttpContext.Current.IsDebuggingEnabled)
				{
					//we are on our machine, avoid going in DB for info
					if (HttpContext.Current.Request.Headers["host"].ToLower().Contains("localhost"))
					{
						// In local debugging the configured template is ignored and the debug
						// variable, or its default, is returned as is.
						url = ApplicationInformation.GetDebugVariable(debugKey, debugDefaultValue);
						return url;
					}
				}
				url = string.Format(url, HttpContext.Current.Request.Url.Scheme, HttpContext.Current.Request.Headers["host"], additionalValue);
			}

			return url;
		}

		private string InitializeCommandCenterAPIUrlFromConfig()
		{
			string url = ConfigManager.ApplicationConfig.GetString("CommandCenter_APIUrl", "{0}://{1}/Torrira.API");
			if (!url.EndsWith("/")) url += "/";

			if (HttpContext.Current != null)
			{
				if (System.Diagnostics.Debugger.IsAttached || HttpContext.Current.IsDebuggingEnabled)
				{
					//we are on our machine, avoid going in DB for info
					if (HttpContext.Current.Request.Headers["host"].ToLower().Contains("localhost") || HttpContext.Current.Request.Headers["host"].ToLower().Contains("a4sdev"))
					{
						url = ApplicationInformation.GetDebugVariable("CommandCenter_APIUrl", "http://localhost:5366");
						return url;
					}
				}
				// Only scheme and host are filled in. The default template keeps its fixed path
				// and gains a trailing slash above.
				url = string.Format(url, HttpContext.Current.Request.Url.Scheme, HttpContext.Current.Request.Headers["host"]);
			}

			return url;
		}
	}
}
