/*
 * Holds one process-wide configuration service behind a lock. Initialize builds a database-backed
 * service and replaces any earlier one. ApplicationConfig returns the current instance, which is
 * null until Initialize has run.
 */
namespace Torrira.Configuration
{
    public class ConfigManager
    {
        private static readonly object instanceLock = new object();
        private static DBConfigService config = null;
        private const string serviceName = "SystemConfiguration";

        public static IConfigService ApplicationConfig
        {
            get
            {
                lock (instanceLock)
                {
                    return config;
                }
            }
        }


        /// <summary>
        /// Initializes the Config service. This needs to be done only once per application.
        /// </summary>
        public static void Initialize(string _connectionString, string _appName, string serverId = "")
        {
            lock (instanceLock)
            {
                // The constructor only stores settings; rows are read from the database on the
                // first lookup.
                config = new DBConfigService(_connectionString, _appName, serverId);
            }
        }       
    }
}
