/*
 * Describes one zip file that belongs to a patch on a server role. ServerRolePatchId links it to
 * its patch record, and it names both the zip and its backup file. The constructor sets every
 * field.
 */
namespace Torrira.Installer.EnvironmentConfig
{
    public class PatchDetailZipFileValue
    {
        private int id = -1;
        public int Id { get { return id; } set { id = value; } }
        /// <summary>
        /// All four ids start at -1 and both names start as empty strings, so the names are null
        /// only if null is passed in or assigned.
        /// </summary>
        private int serverRolePatchId = -1;
        public int ServerRolePatchId { get { return serverRolePatchId; } set { serverRolePatchId = value; } }
        private int serverId = -1;
        public int ServerId { get { return serverId; } set { serverId = value; } }
        private int serverRoleId = -1;
        public int ServerRoleId { get { return serverRoleId; } set { serverRoleId = value; } }
        private string moduleName = "";
        public string ModuleName { get { return moduleName; } set { moduleName = value; } }
        private string zipFileName = "";
        public string ZipFileName { get { return zipFileName; } set { zipFileName = value; } }
        private string backupFileName = "";
        public string BackupFileName { get { return backupFileName; } set { backupFileName = value; } }
        /// <summary>
        /// The arguments follow the field order, with the role id right after the server id;
        /// PatchDetailValue's constructor takes its role id later.
        /// </summary>
        public PatchDetailZipFileValue(int _id, int _serverRolePatchId, int _serverId, int _serverRoleId, string _moduleName,
            string _zipFileName, string _backupFileName)
        {
            id = _id;
            serverRolePatchId = _serverRolePatchId;
            serverId = _serverId;
            serverRoleId = _serverRoleId;
            moduleName = _moduleName;
            zipFileName = _zipFileName;
            backupFileName = _backupFileName;
        }
    }
}
