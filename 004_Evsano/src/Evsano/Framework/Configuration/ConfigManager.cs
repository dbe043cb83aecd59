using System;
using System.Collections;
using System.Collections.Specialized;
using System.Configuration;
using System.Globalization;
using System.Linq;
using Evsano.API.CustomSurveyAccessMode;
using Evsano.Framework.Security;

namespace Evsano.Framework.Configuration
{
    /// <summary>
    /// Settings read by key, with a default for a missing or unreadable value, and the named
    /// connection strings.
    /// </summary>
    public interface IConfiguration : Torrira.Configuration.IConfiguration
    {
        string GetConnectionString(string name);
    }

    /// <summary>
    /// The application's configuration: its settings and what they say of the application.
    /// </summary>
    public interface IConfigService : IConfiguration, Torrira.Configuration.IConfigService
    {
        /// <summary>The "ApplicationMode" setting: names of ApplicationMode flags separated by commas.</summary>
        ApplicationMode ApplicationMode { get; }

        /// <summary>True where the "IsSaaS" setting says so and the SaaS security assembly is there and valid.</summary>
        bool IsSaaS { get; }

        /// <summary>The "SingleSignOns" setting: names of SSO flags separated by commas.</summary>
        SSO SingleSignOns { get; }

        bool UseSingleSignOnOnly { get; }
    }

    /// <summary>
    /// The custom survey access mode loaded from the DLL named by the "CustomSurveyAccess" setting.
    /// </summary>
    public interface ICustomSurveyAccessModeService
    {
        bool IsEnabled { get; }

        IAcuityUISettings UI { get; }

        ISurveyEngineCustomAccess CustomAccess { get; }
    }

    /// <summary>
    /// What the settings say of the application, the same for every configuration source.
    /// </summary>
    internal static class ApplicationSettings
    {
        internal static ApplicationMode GetApplicationMode(Torrira.Configuration.IConfiguration config)
        {
            ApplicationMode mode;
            return Enum.TryParse(config.GetString("ApplicationMode", string.Empty), true, out mode) ? mode : ApplicationMode.None;
        }

        internal static bool IsSaaS(Torrira.Configuration.IConfiguration config)
        {
            return config.GetBoolean(SaaSSecurity.IsSaaSSettingKey, false) && new SaaSSecurity().Validate();
        }

        internal static SSO GetSingleSignOns(Torrira.Configuration.IConfiguration config)
        {
            SSO sso;
            return Enum.TryParse(config.GetString("SingleSignOns", string.Empty), true, out sso) ? sso : SSO.None;
        }
    }

    /// <summary>
    /// The settings of the program's own config file: appSettings, and its connectionStrings.
    /// </summary>
    public class ApplicationConfiguration : IConfigService
    {
        private readonly string baseKey;

        public ApplicationConfiguration()
            : this(string.Empty)
        {
        }

        private ApplicationConfiguration(string baseKey)
        {
            this.baseKey = baseKey;
        }

        private static NameValueCollection Settings
        {
            get { return ConfigurationManager.AppSettings; }
        }

        public ApplicationMode ApplicationMode => ApplicationSettings.GetApplicationMode(this);

        public bool IsSaaS => ApplicationSettings.IsSaaS(this);

        public SSO SingleSignOns => ApplicationSettings.GetSingleSignOns(this);

        public bool UseSingleSignOnOnly => GetBoolean("UseSingleSignOnOnly", false);

        /// <summary>The named connection string, or null where the config file has none.</summary>
        public string GetConnectionString(string name)
        {
            return ConfigurationManager.ConnectionStrings[name]?.ConnectionString;
        }

        public void Invalidate()
        {
            ConfigurationManager.RefreshSection("appSettings");
            ConfigurationManager.RefreshSection("connectionStrings");
        }

        public bool TryGetString(string key, out string value)
        {
            value = Settings[baseKey + key];
            return value != null;
        }

        public string GetString(string key) => GetString(key, null);

        public string GetString(string key, string defaultValue) => TryGetString(key, out string value) ? value : defaultValue;

        public string[] GetStringArray(string key) => (GetString(key) ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()).ToArray();

        private bool TryParse<T>(string key, TryParser<T> parse, out T value)
        {
            value = default(T);
            return TryGetString(key, out string text) && parse(text, out value);
        }

        private delegate bool TryParser<T>(string text, out T value);

        public bool TryGetBoolean(string key, out bool value) => TryParse(key, bool.TryParse, out value);

        public bool GetBoolean(string key) => GetBoolean(key, false);

        public bool GetBoolean(string key, bool defaultValue) => TryGetBoolean(key, out bool value) ? value : defaultValue;

        public bool TryGetInt(string key, out int value) => TryParse(key, (string t, out int v) => int.TryParse(t, NumberStyles.Integer, CultureInfo.InvariantCulture, out v), out value);

        public int GetInt(string key) => GetInt(key, 0);

        public int GetInt(string key, int defaultValue) => TryGetInt(key, out int value) ? value : defaultValue;

        public bool TryGetLong(string key, out long value) => TryParse(key, (string t, out long v) => long.TryParse(t, NumberStyles.Integer, CultureInfo.InvariantCulture, out v), out value);

        public long GetLong(string key) => GetLong(key, 0);

        public long GetLong(string key, long defaultValue) => TryGetLong(key, out long value) ? value : defaultValue;

        public bool TryGetShort(string key, out short value) => TryParse(key, (string t, out short v) => short.TryParse(t, NumberStyles.Integer, CultureInfo.InvariantCulture, out v), out value);

        public short GetShort(string key) => GetShort(key, 0);

        public short GetShort(string key, short defaultValue) => TryGetShort(key, out short value) ? value : defaultValue;

        public bool TryGetDouble(string key, out double value) => TryParse(key, (string t, out double v) => double.TryParse(t, NumberStyles.Float, CultureInfo.InvariantCulture, out v), out value);

        public double GetDouble(string key) => GetDouble(key, 0);

        public double GetDouble(string key, double defaultValue) => TryGetDouble(key, out double value) ? value : defaultValue;

        public bool TryGetFloat(string key, out float value) => TryParse(key, (string t, out float v) => float.TryParse(t, NumberStyles.Float, CultureInfo.InvariantCulture, out v), out value);

        public float GetFloat(string key) => GetFloat(key, 0);

        public float GetFloat(string key, float defaultValue) => TryGetFloat(key, out float value) ? value : defaultValue;

        public bool ContainsKey(string key) => Settings[baseKey + key] != null;

        public string[] GetKeys() => Settings.AllKeys.Where(k => k.StartsWith(baseKey, StringComparison.Ordinal)).Select(k => k.Substring(baseKey.Length)).ToArray();

        public string[] GetKeys(string keyPrefix) => GetKeys().Where(k => k.StartsWith(keyPrefix, StringComparison.Ordinal)).ToArray();

        public bool IsEmpty() => GetKeys().Length == 0;

        /// <summary>The settings whose keys start with baseKey, read without that prefix.</summary>
        public Torrira.Configuration.IConfiguration Subset(string subsetKey) => new ApplicationConfiguration(baseKey + subsetKey);

        public Hashtable Properties
        {
            get
            {
                var properties = new Hashtable();
                foreach (string key in GetKeys())
                    properties[key] = GetString(key);
                return properties;
            }
        }
    }

    /// <summary>
    /// The application's settings held in the central configuration database (the settings table
    /// that Torrira.Configuration.DBConfigService reads); connection strings not found there come
    /// from the program's config file.
    /// </summary>
    public class DBConfigService : Torrira.Configuration.DBConfigService, IConfigService
    {
        public DBConfigService(string connectionString, string applicationName, string serverId = "")
            : base(connectionString, applicationName, serverId)
        {
        }

        public ApplicationMode ApplicationMode => ApplicationSettings.GetApplicationMode(this);

        public bool IsSaaS => ApplicationSettings.IsSaaS(this);

        public SSO SingleSignOns => ApplicationSettings.GetSingleSignOns(this);

        public bool UseSingleSignOnOnly => GetBoolean("UseSingleSignOnOnly", false);

        public string GetConnectionString(string name)
        {
            return GetString(name, ConfigurationManager.ConnectionStrings[name]?.ConnectionString);
        }
    }

    public static class ConfigManager
    {
        private static IConfigService applicationConfig = new ApplicationConfiguration();
        private static readonly Lazy<ICustomSurveyAccessModeService> customAccessModeConfig = new Lazy<ICustomSurveyAccessModeService>(() => new CustomSurveyAccessModeService());

        /// <summary>
        /// The program's config file until the program sets another source (the central
        /// configuration database) at its start.
        /// </summary>
        public static IConfigService ApplicationConfig
        {
            get { return applicationConfig; }
            set { applicationConfig = value; }
        }

        public static ICustomSurveyAccessModeService CustomAccessModeConfig
        {
            get { return customAccessModeConfig.Value; }
        }
    }
}
