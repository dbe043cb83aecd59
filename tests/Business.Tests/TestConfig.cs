using System;
using System.Configuration;
using System.Reflection;

// The e-mail server's start (EmailServerTests) puts the central configuration in place of the settings that the
// senders' tests read (SurveyEngine_Url): the classes run one after another, and Use() gives the settings back.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Business.Tests
{
    /// <summary>
    /// The runner runs the tests with its own config file: this makes the configuration read this
    /// assembly's config (App.config) instead, then starts the logger as the programs do.
    /// </summary>
    internal static class TestConfig
    {
        static TestConfig()
        {
            var map = new ExeConfigurationFileMap { ExeConfigFilename = new Uri(typeof(TestConfig).Assembly.CodeBase).LocalPath + ".config" };
            Configuration own = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
            ConfigurationManager.GetSection("appSettings");
            object system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            system.GetType().GetField("cfg", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(system, own);
            Torrira.Diagnostic.Logger.Initialize(Evsano.Framework.Application.EmailServer);
        }

        internal static void Use()
        {
            Evsano.Framework.Configuration.ConfigManager.ApplicationConfig = new Evsano.Framework.Configuration.ApplicationConfiguration();
        }
    }
}
