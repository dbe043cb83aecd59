using System;
using NLog;
using Torrira.Configuration;
using Torrira.UnifiedSecurity.Client;

namespace Torrira.Security
{
    /// <summary>
    /// Feature permissions of the information center's users, asked of the unified security (USM)
    /// database named by the application configuration's UsmDB setting.
    /// </summary>
    public class SecurityManager
    {
        private static readonly SecurityManager instance = new SecurityManager();

        public static SecurityManager Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Whether the user holds the feature in the context; a failure to ask counts as no.
        /// </summary>
        public bool HasFeaturePermission(string _feature, string _contextName, string _userName)
        {
            try
            {
                RoleSecurity security = new RoleSecurity(((IConfiguration)ConfigManager.ApplicationConfig).GetString("UsmDB", ""));
                return security.HasUserRightOnObject(_contextName, "Command Center", _userName, _feature,
                    "CCW_FEATURES", string.Format("CCW_FEATURES,,CONTEXT,{0}", _contextName));
            }
            catch (Exception ex)
            {
                LogManager.GetLogger("Torrira.InformationCenter").ErrorException(ex.Message, ex);
                return false;
            }
        }
    }
}
