/*
 * Exposes the Task Server's settings as properties over ConfigService, each read with a default
 * passed alongside its key, and builds database clients from the configured connection string. The
 * static getters call ConfigService on every access instead of caching, so callers always get
 * whatever ConfigService returns at that moment.
 */
using System.Data;
using System.Text;

using Torrira.Common.DataAccessLayer;
using Torrira.Service;

namespace Torrira.Task.ServerSrv
{
    public class TaskServerConfig
    {
        private string tasklibFolder = string.Empty;

        public TaskServerConfig()
        {
            // The drop folder is read once, at construction, unlike the static settings below,
            // which are read again on each access.
            this.tasklibFolder = ConfigService.Instance.GetString("ServerDropFolder", "C:\\TaskServerDropFolderDefault");
        }

        public static int ServerPort
        {
            get
            {
                return  ConfigService.Instance.GetInt("ServerPort", 8065);
            }
        }


        public static string DbConnectionString
        {
            get
            {
                return  ConfigService.Instance.GetString("TaskServerDatabase", "unknow");
            }
        }


        public static string AppVersion
        {
            get
            {
                return ConfigService.Instance.GetString("AppVersion", "unknow");
            }
        }


        /// <summary>
        /// Returns a new SQL client on each call, built from the TaskServerDatabase setting as it
        /// reads at that moment.
        /// </summary>
        internal static VxDbClient GetDBClient()
        {
            return new VxDbClient(VxDbType.Sql, DbConnectionString);
        }

        public static double TasksManagementTimerInterval
        {
            get
            {
                return ConfigService.Instance.GetDouble("TasksManagementTimerInterval", 10000);
            }
        }

        /// <summary>
        /// The three Enable flags default to true, so a service starts unless its key is set to
        /// false.
        /// </summary>
        public static bool IsEnabledTasksManagerService
        {
            get
            {
                return ConfigService.Instance.GetBoolean("EnableTasksManagerService", true);
            }
        }
        public static bool IsEnabledScheduleManagerService
        {
            get
            {
                return ConfigService.Instance.GetBoolean("EnableScheduleManagerService", true);
            }
        }
        public static bool IsEnabledScheduledTasksManagerService
        {
            get
            {
                return ConfigService.Instance.GetBoolean("EnableScheduledTasksManagerService", true);
            }
        }
    }
}
