/*
 * Serves settings through a shared Instance that by default wraps ConfigManager.ApplicationConfig,
 * built lazily on first read; assigning Instance overrides it for later reads.
 */
using Evsano.Framework.Configuration;
using System;
using System.Configuration;

namespace Evsano
{
    public class Configuration
    {
        IConfigService applicationSettings;
        public Configuration(IConfigService config)
        {
            applicationSettings = config;
        }

        public static Configuration Instance
        {
            get
            {
                // An assigned instance wins; setting null falls back to the default, which the
                // Lazy builds once and then reuses.
                return configuration ?? defaultInstance.Value;
            }
            set
            {
                configuration = value;
            }
        }
        /// <summary>
        /// Connection String for the Evsano database
        /// </summary>
        public string EvsanoDBConnectionString
        {
            // Reads through the IConfigService this instance holds, so a replaced Instance changes
            // the source.
            get { return this.applicationSettings.GetConnectionString("Evsano_DBConnectionString"); }
        }

        /// <summary>
        /// Lazy-loaded instance based on the application configuration
        /// </summary>
        private static Lazy<Configuration> defaultInstance = new Lazy<Configuration>(delegate { return new Configuration(ConfigManager.ApplicationConfig); });
        private static Configuration configuration = null;
    }
}
