/*
 * Exposes the installer's application-scoped settings through one shared instance. Each property
 * reads its value from the settings base by name and casts it to its declared type. When the
 * configuration file gives no value, the DefaultSettingValue attribute supplies it.
 */
using System.Configuration;

namespace Torrira.Installer
{
    /// <summary>
    /// The installer's application settings (section "Torrira.Installer.TorriraInstaller" of the
    /// installer program's .config file), read through TorriraInstaller.Default.
    /// </summary>
    public sealed class TorriraInstaller : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the single instance so that access from several threads is
        /// synchronized, and Default always returns this same object.
        /// </summary>
        private static readonly TorriraInstaller defaultInstance = (TorriraInstaller)Synchronized(new TorriraInstaller());

        public static TorriraInstaller Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Application-scoped settings have no setter and can't be saved from the running program.
        /// Each string key must match a property name, or the indexer lookup throws.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("")]
        public string InstallerVersion
        {
            get { return (string)this["InstallerVersion"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("")]
        public string MasterRepository
        {
            get { return (string)this["MasterRepository"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("")]
        public string MasterRepositoryUser
        {
            get { return (string)this["MasterRepositoryUser"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("")]
        public string MasterRepositoryPassword
        {
            get { return (string)this["MasterRepositoryPassword"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("False")]
        public bool OfficalRelease
        {
            get { return (bool)this["OfficalRelease"]; }
        }
    }
}
