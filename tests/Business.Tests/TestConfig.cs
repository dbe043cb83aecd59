using System;
using System.Configuration;
using System.Reflection;

// The e-mail server's start (EmailServerTests) puts the central configuration in place of the settings that the
// senders' tests read (SurveyEngine_Url), and a test that starts System.Web's configuration puts its own system in place
// of this assembly's config: the classes run one after another, and Use() gives both back.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Business.Tests
{
    /// <summary>
    /// The runner runs the tests with its own config file: this makes the configuration read this
    /// assembly's config (App.config) instead, then starts the logger as the programs do.
    /// </summary>
    internal static class TestConfig
    {
        private static readonly FieldInfo configSystem = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic);
        private static readonly object own;

        static TestConfig()
        {
            var map = new ExeConfigurationFileMap { ExeConfigFilename = new Uri(typeof(TestConfig).Assembly.CodeBase).LocalPath + ".config" };
            Configuration config = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
            ConfigurationManager.GetSection("appSettings");
            own = configSystem.GetValue(null);
            own.GetType().GetField("cfg", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(own, config);
            Torrira.Diagnostic.Logger.Initialize(Evsano.Framework.Application.EmailServer);
        }

        internal static void Use()
        {
            configSystem.SetValue(null, own);
            Evsano.Framework.Configuration.ConfigManager.ApplicationConfig = new Evsano.Framework.Configuration.ApplicationConfiguration();
        }
    }
}
