using System;
using System.Configuration;
using System.Globalization;
using Evsano.API.CustomSurveyAccessMode;
using Evsano.Framework.Security;

namespace Evsano.Framework.Configuration
{
    /// <summary>
    /// Settings read by key with a default for a missing or unreadable value.
    /// </summary>
    public interface IConfiguration
    {
        string GetString(string key);
        string GetString(string key, string defaultValue);
        int GetInt(string key);
        int GetInt(string key, int defaultValue);
        bool GetBoolean(string key);
        bool GetBoolean(string key, bool defaultValue);
        double GetDouble(string key, double defaultValue);
        string GetConnectionString(string name);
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
    /// The application's settings: appSettings and connectionStrings of the program's config file.
    /// </summary>
    public class ApplicationConfiguration : IConfiguration
    {
        public string GetString(string key)
        {
            return GetString(key, null);
        }

        public string GetString(string key, string defaultValue)
        {
            return ConfigurationManager.AppSettings[key] ?? defaultValue;
        }

        public int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public int GetInt(string key, int defaultValue)
        {
            int value;
            return int.TryParse(GetString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public bool GetBoolean(string key)
        {
            return GetBoolean(key, false);
        }

        public bool GetBoolean(string key, bool defaultValue)
        {
            bool value;
            return bool.TryParse(GetString(key), out value) ? value : defaultValue;
        }

        public double GetDouble(string key, double defaultValue)
        {
            double value;
            return double.TryParse(GetString(key), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        /// <summary>The named connection string, or null where the config file has none.</summary>
        public string GetConnectionString(string name)
        {
            return ConfigurationManager.ConnectionStrings[name]?.ConnectionString;
        }

        /// <summary>The "ApplicationMode" setting: names of ApplicationMode flags separated by commas.</summary>
        public ApplicationMode ApplicationMode
        {
            get
            {
                ApplicationMode mode;
                return Enum.TryParse(GetString("ApplicationMode", string.Empty), true, out mode) ? mode : ApplicationMode.None;
            }
        }

        /// <summary>
        /// True where the "IsSaaS" setting says so and the SaaS security assembly is there and valid.
        /// </summary>
        public bool IsSaaS
        {
            get { return GetBoolean(SaaSSecurity.IsSaaSSettingKey, false) && new SaaSSecurity().Validate(); }
        }

        /// <summary>The "SingleSignOns" setting: names of SSO flags separated by commas.</summary>
        public SSO SingleSignOns
        {
            get
            {
                SSO sso;
                return Enum.TryParse(GetString("SingleSignOns", string.Empty), true, out sso) ? sso : SSO.None;
            }
        }

        public bool UseSingleSignOnOnly
        {
            get { return GetBoolean("UseSingleSignOnOnly", false); }
        }
    }

    public static class ConfigManager
    {
        private static readonly ApplicationConfiguration applicationConfig = new ApplicationConfiguration();
        private static readonly Lazy<ICustomSurveyAccessModeService> customAccessModeConfig = new Lazy<ICustomSurveyAccessModeService>(() => new CustomSurveyAccessModeService());

        public static ApplicationConfiguration ApplicationConfig
        {
            get { return applicationConfig; }
        }

        public static ICustomSurveyAccessModeService CustomAccessModeConfig
        {
            get { return customAccessModeConfig.Value; }
        }
    }
}
