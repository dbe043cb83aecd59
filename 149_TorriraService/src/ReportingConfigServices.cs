/*
 * Builds database-backed config services and registers them by key in the shared ConfigService
 * registry, reading back the one stored under "Reporting".
 */
namespace Torrira.Service
{
    public class ReportingConfigServices
    {
        /// <summary>
        /// Looks the instance up on every access, so a later SetConfigService call changes what
        /// callers get.
        /// </summary>
        public static IConfigService ConfigService => Torrira.Service.ConfigService.GetInstance("Reporting");

        public static void SetConfigService(string _connectionString, string serverId = "")
        {
            DBConfigService newService = new DBConfigService(_connectionString, serverId);
            Torrira.Service.ConfigService.SetInstance("Reporting", newService);
        }
        public static void SetMainConfigService(string _connectionString, string serverId = "")
        {
            DBConfigService newService = new DBConfigService(_connectionString, serverId);
            // nameof yields the key "ConfigService", not "Reporting", so the property above never
            // returns this instance.
            Torrira.Service.ConfigService.SetInstance(nameof(ConfigService),newService);
        }
    }
}
