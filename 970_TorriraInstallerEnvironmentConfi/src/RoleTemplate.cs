/*
 * Holds the description of one role template: its module, its version with a version date kept as
 * a string, its assembly name and type, its application family, an obsolete flag and a zip file
 * name list. It has only a parameterless constructor, so callers fill it through the property
 * setters.
 */
using System;

namespace Torrira.Installer.EnvironmentConfig
{
    public class RoleTemplate
    {
        private int id = -1;
        public int Id { get { return id; } set { id = value; } }
        private string moduleName = "";
        public string ModuleName { get { return moduleName; } set { moduleName = value; } }
        private string version = "";
        public string Version { get { return version; } set { version = value; } }
        /// <summary>
        /// VersionDateTime is a string, not a DateTime, so no date format is checked here.
        /// </summary>
        private string versionDateTime = "";
        public string VersionDateTime { get { return versionDateTime; } set { versionDateTime = value; } }
        private string assemblyName = "";
        public string AssemblyName { get { return assemblyName; } set { assemblyName = value; } }
        private string assemblyType = "";
        public string AssemblyType { get { return assemblyType; } set { assemblyType = value; } }

        private string applicationFamily = "";
        public string ApplicationFamily { get { return applicationFamily; } set { applicationFamily = value; } }

        private bool obsolete;
        public bool Obsolete { get { return obsolete; } set { obsolete = value; } }
        /// <summary>
        /// ZipFileNameList is held as one string; this class does not split it into separate names.
        /// </summary>
        private string zipFileNameList = "";
        public string ZipFileNameList { get { return zipFileNameList; } set { zipFileNameList = value; } }
        /// <summary>
        /// Id stays -1 and every string stays empty until a setter runs.
        /// </summary>
        public RoleTemplate()
        {

        }
    }
}
