/*
 * Carries one patch's install record for one server and module as a mutable holder: the patch
 * version and number, the server's identity, the module, the install and uninstall status, and the
 * superseding patch. The constructor fills every field except the uninstall date and state, which
 * keep their defaults until they are set through their properties.
 */
using System;

namespace Torrira.Installer.EnvironmentConfig
{
    public class PatchDetailValue
    {
        /// <summary>
        /// Id, PatchNumber, ServerId and InstallId start at -1 rather than 0, so an object whose
        /// ids were never assigned shows -1.
        /// </summary>
        private int id = -1;
        public int Id { get { return id; } set { id = value; } }
        private string version = "";
        public string Version { get { return version; } set { version = value; } }
        private int patchNumber = -1;
        public int PatchNumber { get { return patchNumber; } set { patchNumber = value; } }
        private int serverId = -1;
        public int ServerId { get { return serverId; } set { serverId = value; } }
        private string moduleName = "";
        public string ModuleName { get { return moduleName; } set { moduleName = value; } }
        private string moduleVersion = "";
        public string ModuleVersion { get { return moduleVersion; } set { moduleVersion = value; } }
        /// <summary>
        /// Unlike the other ids, ServerRoleId has no -1 default and starts at 0. ServerGuid starts
        /// as Guid.Empty, and ServerAddress starts as null rather than an empty string.
        /// </summary>
        private int serverRoleId ;
        public int ServerRoleId { get { return serverRoleId; } set { serverRoleId = value; } }
        private Guid serverGuid ;
        public Guid ServerGuid { get { return serverGuid; } set { serverGuid = value; } }
        private string serverAddress;
        public string ServerAddress { get { return serverAddress; } set { serverAddress = value; } }
        private int installId = -1;
        public int InstallId { get { return installId; } set { installId = value; } }
        /// <summary>
        /// The install and uninstall dates are nullable, so a missing date stays null instead of
        /// becoming a default DateTime.
        /// </summary>
        private DateTime? installDate;
        public DateTime? InstallDate { get { return installDate; } set { installDate = value; } }
        private string installState = "";
        public string InstallState { get { return installState; } set { installState = value; } }
        private DateTime? uninstallDate;
        public DateTime? UninstallDate { get { return uninstallDate; } set { uninstallDate = value; } }
        private string uninstallState = "";
        public string UninstallState { get { return uninstallState; } set { uninstallState = value; } }
        private string supersededByPatch = "";
        public string SupersededByPatch { get { return supersededByPatch; } set { supersededByPatch = value; } }
        /// <summary>
        /// The parameter order differs from the assignment order: the server address comes before
        /// the GUID and the role id, so callers must pass arguments in the signature's order.
        /// </summary>
        public PatchDetailValue(int _id, string _version, int _patchNumber, int _serverId, string _moduleName, string _moduleVersion, string _serverAddress,
            Guid _serverGuid, int _serverRoleId, int _installId, DateTime? _installDate, string _installState, string _supersededByPatch)
        {
            id = _id;
            version = _version;
            patchNumber = _patchNumber;
            serverId = _serverId;
            moduleName = _moduleName;
            moduleVersion = _moduleVersion;
            serverRoleId = _serverRoleId;
            serverGuid = _serverGuid;
            serverAddress = _serverAddress;
            installId = _installId;
            installDate = _installDate;
            installState = _installState;
            supersededByPatch = _supersededByPatch;
        }
    }
}
