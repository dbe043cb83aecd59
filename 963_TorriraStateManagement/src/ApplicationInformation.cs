using System;
using System.Collections.Generic;

using System.IO;
using System.Reflection;

using System.Web;

using Torrira.Configuration;
using Torrira.Globalization;

namespace Torrira.StateManagement
{
	public class ApplicationInformation {
		private static readonly object resourceManagerLock = new object();
		static ResourceManager resourceManager = null;
		public static ResourceManager ResourceManager {
			get {
				// Reading before Application_Start has assigned an instance throws instead of
				// returning null, so a missing setup fails at first use.
				if (resourceManager == null) { throw new Exception("You need to initialize the ResourceManager with in Torrira.Globalization.ResourceManager instance in the Application_Start of Global.asax"); }
				return resourceManager;
			}
			set {
				// You can only assign the resource manager once
				if (resourceManager == null) {
					// Double-checked lock: only the first non-null assignment sticks, and any
					// later set, even with a different instance, is silently ignored.
					lock (resourceManagerLock) {
						if (resourceManager == null) {
							resourceManager = value;
						}
					}
				}
			}
		}

		static string applicationMainAssemblyName = "App_Code";
		public static string ApplicationMainAssemblyName { get { return applicationMainAssemblyName; } set { applicationMainAssemblyName = value; } }

		static Dictionary<string, string> debugVariables = new Dictionary<string, string>();

		/// <summary>
		/// Takes the appSettings of the configuration the application opens at its start (its
		/// Web.config or App_Config) as its debug variables.
		/// </summary>
		public static void LoadDebugVariables(System.Configuration.Configuration configuration) {
			var variables = new Dictionary<string, string>();
			foreach (System.Configuration.KeyValueConfigurationElement setting in configuration.AppSettings.Settings) {
				variables[setting.Key] = setting.Value;
			}
			debugVariables = variables;
		}

		/// <summary>
		/// A value that a developer's machine sets in its configuration (appSettings) to stand in for
		/// what the database gives in production: the loaded debug variables first, then the
		/// process's appSettings; the default when the key is not set.
		/// </summary>
		public static string GetDebugVariable(string key, string defaultValue) {
			string value;
			if (!debugVariables.TryGetValue(key, out value) || string.IsNullOrEmpty(value)) {
				value = System.Configuration.ConfigurationManager.AppSettings[key];
			}
			return string.IsNullOrEmpty(value) ? defaultValue : value;
		}

		/// <summary>
		/// Loads the assembly by name on every read, so renaming ApplicationMainAssemblyName
		/// changes which version is reported.
		/// </summary>
		public static string ApplicationVersion { get { return Assembly.Load(ApplicationMainAssemblyName).GetName().Version.ToString(); } }

		public static Dictionary<string, string> ExistingThemes {
			get {
				// Return a collections containing all the themes directories
				Dictionary<string, string> existingThemes = new Dictionary<string, string>();
				foreach (string _fullDirectoryName in System.IO.Directory.GetDirectories(HttpContext.Current.Server.MapPath("~/App_Themes"))) {
					// Keeps only the last segment after a backslash, so the theme name is the bare
					// folder name; the value keeps the full path.
					string _directoryName = _fullDirectoryName.Substring(_fullDirectoryName.LastIndexOf(@"\") + 1);
					existingThemes.Add(_directoryName, _fullDirectoryName);
				}
				return existingThemes;
			}
		}

	}
}
