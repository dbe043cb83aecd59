/*
 * Builds the file-system paths the DTS code works in, rooted at a caller-given working directory
 * or, when that is null, the application domain's base directory, and reads the task server's
 * address and port from ConfigService. Exported and imported files sit under a DTS folder, with
 * per-user or per-object levels named from directory-server data (login domain or parent company,
 * then user or object name). These levels are created on demand as each path is built. The rename
 * methods move an object's folder within that same layout.
 */
using System.Configuration;
using System.IO;

using Torrira.Service;

namespace Torrira.DTS.Configuration
{
    public class SystemConfiguration
    {
        /// <summary>
        /// Both values are read from ConfigService on each access and are not cached here.
        /// </summary>
        public static string TaskServerAddress
        {
            get
            {
                return ConfigService.Instance.GetString("taskServerAddress");
            }
        }
        public static int TaskServerPort
        {
            get
            {
                return ConfigService.Instance.GetInt("taskServerPort");
            }
        }

        /// <summary>
        /// Checks for a trailing backslash so exactly one separator joins the parts: both "C:\Work"
        /// and "C:\Work\" give "C:\Work\DTS\Adaptors".
        /// </summary>
        public static string GetAdaptorsDirectory(string _workingDirectory)
        {
            string _adaptorDir = string.Empty;
            if (null == _workingDirectory)
            {
                _adaptorDir = System.AppDomain.CurrentDomain.BaseDirectory + "DTS\\Adaptors";
            }
            else if (_workingDirectory.EndsWith("\\"))
            {
                _adaptorDir = _workingDirectory + "DTS\\Adaptors";
            }
            else
            {
                _adaptorDir = _workingDirectory + "\\DTS\\Adaptors";
            }
            return _adaptorDir;
        }

        /// <summary>
        /// Passes user id 0, so GetUserFilesDirectory skips the domain and user levels and returns
        /// the shared folder, base + "DTS\ExportedFiles", creating it if absent.
        /// </summary>
        public static string ExportedFilesDirectory()
        {
            return ExportedFilesDirectory(null, 0);
        }

        public static string ExportedFilesDirectory(string _workingDirectory)
        {
            return ExportedFilesDirectory(_workingDirectory, 0);
        }

        public static string ImportedFilesDirectory()
        {
            return ImportedFilesDirectory(null, 0);
        }

        public static string ImportedFilesDirectory(string _workingDirectory)
        {
            return ImportedFilesDirectory(_workingDirectory, 0);
        }

        public static string GetDTSBaseFileDir()
        {
            return GetDTSBaseFileDir(null);
        }

        /// <summary>
        /// Returns the DTS root with a trailing backslash so callers append a folder name directly,
        /// e.g. "C:\Work" gives "C:\Work\DTS\". The directory is not created here.
        /// </summary>
        public static string GetDTSBaseFileDir(string _workingDirectory)
        {
            if (null == _workingDirectory)
                return System.AppDomain.CurrentDomain.BaseDirectory + "DTS\\";
            else
                return _workingDirectory + "\\DTS\\";
        }

        /// <summary>
        /// Always under the application base directory, ignoring any working directory, and created
        /// if missing so callers can write into it straight away.
        /// </summary>
        public static string GetInterviewSimulatorFileDir()
        {
            string DTSBaseDirectory = System.AppDomain.CurrentDomain.BaseDirectory + "INTERV\\";
            if (!System.IO.Directory.Exists(DTSBaseDirectory))
            {
                System.IO.Directory.CreateDirectory(DTSBaseDirectory);
            }

            return DTSBaseDirectory;
        }

        public static string GetLongTableFileDir()
        {
            string DTSBaseDirectory = System.AppDomain.CurrentDomain.BaseDirectory + "LongTableTemp\\";
            if (!System.IO.Directory.Exists(DTSBaseDirectory))
            {
                System.IO.Directory.CreateDirectory(DTSBaseDirectory);
            }

            return DTSBaseDirectory;
        }

        private static string GetUserFilesDirectory(string baseFolderName, int _userId)
        {
            return GetUserFilesDirectory(null, baseFolderName, _userId);
        }

        /// <summary>
        /// For a positive user id, looks the user up in the system directory server and adds two
        /// levels, login domain then user name: working directory "C:\W", folder "ExportedFiles",
        /// user in domain "D" named "U" gives "C:\W\DTS\ExportedFiles\D\U". A user id of zero or
        /// less returns the shared folder. The final path is created if missing, so callers always
        /// get an existing directory back.
        /// </summary>
        private static string GetUserFilesDirectory(string _workingDirectory, string baseFolderName, int _userId)
        {
            string _filesDir = GetDTSBaseFileDir(_workingDirectory) + "" + baseFolderName;
            if (_userId > 0)
            {
                DirectoryServer.IVxUser _user = DirectoryServerService.Instance.GetSystemDirectoryServer(uint.MaxValue).GetUser((uint)_userId);
                _filesDir += "\\" + _user.LogInDomain;
                if (!Directory.Exists(_filesDir))
                {
                    Directory.CreateDirectory(_filesDir);
                }

                _filesDir += "\\" + _user.UserName;
            }

            if (!Directory.Exists(_filesDir))
            {
                Directory.CreateDirectory(_filesDir);
            }

            return _filesDir;
        }

        public static string GetObjectFilesDirectory(string baseFolderName, int _objectId)
        {
            return GetObjectFilesDirectory(null, baseFolderName, _objectId);
        }

        /// <summary>
        /// Works like GetUserFilesDirectory but keyed on a directory-server item: the middle level
        /// is the name of the item's parent company and the last is the item's own name, giving
        /// ...\ExportedFiles\&lt;company&gt;\&lt;object&gt;. An object id of zero or less gives the
        /// shared folder.
        /// </summary>
        public static string GetObjectFilesDirectory(string _workingDirectory, string baseFolderName, int _objectId)
        {
            string _filesDir = GetDTSBaseFileDir(_workingDirectory) + "" + baseFolderName;
            if (_objectId > 0)
            {
                DirectoryServer.DirectoryItem _object = DirectoryServerService.Instance.GetSystemDirectoryServer(uint.MaxValue).GetItem((uint)_objectId);

                string parentComapny = DirectoryServerService.Instance.GetSystemDirectoryServer(uint.MaxValue).GetParentCompanyDesc(_object.ID).Name;
                _filesDir += "\\" + parentComapny;

                if (!Directory.Exists(_filesDir))
                {
                    Directory.CreateDirectory(_filesDir);
                }

                _filesDir += "\\" + _object.Name;
            }

            if (!Directory.Exists(_filesDir))
            {
                Directory.CreateDirectory(_filesDir);
            }

            return _filesDir;
        }

        /// <summary>
        /// Private user-scoped overloads; the public ExportedFilesDirectory and
        /// ImportedFilesDirectory overloads reach them only with user id 0.
        /// </summary>
        private static string ExportedFilesDirectory(int _userId)
        {
            return ExportedFilesDirectory(null, _userId);
        }

        private static string ExportedFilesDirectory(string _workingDirectory, int _userId)
        {
            return GetUserFilesDirectory(_workingDirectory, "ExportedFiles", _userId);
        }

        private static string ImportedFilesDirectory(string _workingDirectory, int _userId)
        {
            return GetUserFilesDirectory(_workingDirectory, "ImportedFiles", _userId);
        }

        private static string ImportedFilesDirectory(int _userId)
        {
            return ImportedFilesDirectory(null, _userId);
        }

        public static string ExportedFilesDirectoryForObject(int _objectId)
        {
            return ExportedFilesDirectoryForObject(null, _objectId);
        }

        public static string ExportedFilesDirectoryForObject(string _workingDirectory, int _objectId)
        {
            return GetObjectFilesDirectory(_workingDirectory, "ExportedFiles", _objectId);
        }

        /// <summary>
        /// Builds the company-level path the way GetObjectFilesDirectory does, but always from the
        /// application base directory, and moves the folder named oldName to name within the same
        /// parent company. If no folder exists under oldName nothing is moved; true is returned in
        /// either case.
        /// </summary>
        public static bool RenameExportedFilesDirectoryForObject(int objectId, string name, string oldName)
        {
            string oldDir = GetDTSBaseFileDir(null) + "" + "ExportedFiles";
            string newDir = GetDTSBaseFileDir(null) + "" + "ExportedFiles";
            if (objectId > 0)
            {
                DirectoryServer.DirectoryItem _object = DirectoryServerService.Instance.GetSystemDirectoryServer(uint.MaxValue).GetItem((uint)objectId);

                string parentComapny = DirectoryServerService.Instance.GetSystemDirectoryServer(uint.MaxValue).GetParentCompanyDesc(_object.ID).Name;
                oldDir += "\\" + parentComapny + "\\" + oldName;
                newDir += "\\" + parentComapny + "\\" + name;
            }

            if (Directory.Exists(oldDir))
            {
                Directory.Move(oldDir, newDir);
            }

            return true;
        }

        /// <summary>
        /// Same as RenameExportedFilesDirectoryForObject but for the ImportedFiles tree, with the
        /// same handling of a missing folder and the same return value.
        /// </summary>
        public static bool RenameImportedFilesDirectoryForObject(int objectId, string name, string oldName)
        {
            string oldDir = GetDTSBaseFileDir(null) + "" + "ImportedFiles";
            string newDir = GetDTSBaseFileDir(null) + "" + "ImportedFiles";
            if (objectId > 0)
            {
                DirectoryServer.DirectoryItem _object = DirectoryServerService.Instance.GetSystemDirectoryServer(uint.MaxValue).GetItem((uint)objectId);

                string parentComapny = DirectoryServerService.Instance.GetSystemDirectoryServer(uint.MaxValue).GetParentCompanyDesc(_object.ID).Name;
                oldDir += "\\" + parentComapny + "\\" + oldName;
                newDir += "\\" + parentComapny + "\\" + name;
            }

            if (Directory.Exists(oldDir))
            {
                Directory.Move(oldDir, newDir);
            }

            return true;
        }

        /// <summary>
        /// Rooted at the application base directory, giving base +
        /// "DTS\ImportedFiles\&lt;company&gt;\&lt;object&gt;" for a positive object id.
        /// </summary>
        public static string ImportedFilesDirectoryForObject(int _objectId)
        {
            return ImportedFilesDirectoryForObject(null, _objectId);
        }

        public static string ImportedFilesDirectoryForObject(string _workingDirectory, int _objectId)
        {
            return GetObjectFilesDirectory(_workingDirectory, "ImportedFiles", _objectId);
        }
    }
}
