/*
 * Holds one role's settings and install status as plain get/set properties with no validation or
 * logic. Each property is backed by a private field whose initializer sets what a new instance
 * reports until the property is assigned.
 */
using System;

namespace Torrira.Installer.EnvironmentConfig
{
    /// <summary>
    /// Model for Role
    /// </summary>
    public class Role
    {
        /// <summary>
        /// Starts at -1 rather than 0, so a Role whose Id was never assigned reports -1.
        /// </summary>
        private int id = -1;
        public int Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        /// <summary>
        /// Uses the same -1 starting value as Id.
        /// </summary>
        private int roleTemplateId = -1;
        public int RoleTemplateId
        {
            get
            {
                return roleTemplateId;
            }
            set
            {
                roleTemplateId = value;
            }
        }

        /// <summary>
        /// Strings start as "" instead of null, so a fresh Role returns an empty string, but the
        /// setter still accepts null.
        /// </summary>
        private string versionPatch = "";
        public string VersionPatch
        {
            get
            {
                return versionPatch;
            }
            set
            {
                versionPatch = value;
            }
        }

        private bool selected = false;
        public bool Selected
        {
            get
            {
                return selected;
            }
            set
            {
                selected = value;
            }
        }

        /// <summary>
        /// Nullable, so it stays null until a date is assigned instead of holding
        /// DateTime.MinValue.
        /// </summary>
        private DateTime? configDate = null;
        public DateTime? ConfigDate
        {
            get
            {
                return configDate;
            }
            set
            {
                configDate = value;
            }
        }
        private string configVersion = "";
        public string ConfigVersion
        {
            get
            {
                return configVersion;
            }
            set
            {
                configVersion = value;
            }
        }

        /// <summary>
        /// Like ConfigDate, stays null until assigned.
        /// </summary>
        private DateTime? installDate = null;
        public DateTime? InstallDate
        {
            get
            {
                return installDate;
            }
            set
            {
                installDate = value;
            }
        }

        private string installVersion = "";
        public string InstallVersion
        {
            get
            {
                return installVersion;
            }
            set
            {
                installVersion = value;
            }
        }

        /// <summary>
        /// Free-form text with no fixed set of values enforced here; starts empty.
        /// </summary>
        private string installState = "";
        public string InstallState
        {
            get
            {
                return installState;
            }
            set
            {
                installState = value;
            }
        }

        /// <summary>
        /// Typed as object, so any value is accepted and readers must cast it; starts null.
        /// </summary>
        private object module;
        public object Module
        {
            get
            {
                return module;
            }
            set
            {
                module = value;
            }
        }
    }
}
