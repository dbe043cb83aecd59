using System;
using System.Configuration;
using System.Reflection;

namespace Evsano.Tests
{
    /// <summary>
    /// The runner runs the tests with its own config file: this makes the configuration read this
    /// assembly's config (App.config) instead (Mono keeps the loaded configuration in its
    /// ClientConfigurationSystem), then starts the logger as the programs do.
    /// </summary>
    internal static class TestConfig
    {
        static TestConfig()
        {
            var map = new ExeConfigurationFileMap { ExeConfigFilename = new Uri(typeof(TestConfig).Assembly.CodeBase).LocalPath + ".config" };
            System.Configuration.Configuration own = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
            ConfigurationManager.GetSection("appSettings");
            object system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            system.GetType().GetField("cfg", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(system, own);
            Torrira.Diagnostic.Logger.Initialize(Evsano.Framework.Application.A4Survey);
        }

        internal static void Use()
        {
        }
    }
}
