/*
 * Gathers static installer helpers around a set of process-wide settings that any caller can set:
 * server address, GUID, environment, install id, verbose sequence and connection string. LH2MN
 * reads the stored address to rewrite URLs. Host inspection maps the OS version to WinPlatForm,
 * reads .NET framework folders from the registry, resolves special folders with hard-coded
 * fallbacks, checks administrator membership and compares machine names through DNS. WhoIsLocking
 * drives a Windows Restart Manager session to list the processes holding a file. TestA4SAPIAccess
 * builds a GET request with CreateAPIRequest, checks the reply with GetResponseContent and turns
 * every outcome into a status string.
 */
#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using VxNetString;

#endregion

namespace Torrira.Installer
{
    #region StructEnum

    /// <summary>
    /// Host platforms recognised by GetPlatForm; its version mapping yields only Unknown, Win2000,
    /// WinXP, Win2003, Vista and Win7, so Win2008, WinServer2003R2 and WinXPx64 are never produced
    /// there.
    /// </summary>
    public enum WinPlatForm
    {
        Unknown = 0
        , Win2000 = 1
        , Win2003 = 2
        , WinXP = 3
        , Vista = 4
        , Win7 = 5
        , Win2008 = 6
        , WinServer2003R2 = 7
        , WinXPx64 = 8
    }

    public enum SqlServerVersion
    {
        Unknown = 0
        , SQL2000 = 1
        , SQL2005 = 2
        , SQL2005Express = 3
        , SQL2008 = 4
    }

    public enum SqlServerServicePackLevel
    {
        Unknown = 0
        , RTM = 1
        , SP1 = 2
        , SP2 = 3
        , SP3 = 4
        , SP4 = 5
    }

    public enum A4SApplicationMode
    {
        A4S = 1,
        CC = 2,
        Multimode = 3
    }

    /// <summary>
    /// The numbers equal the Win32 service start-type codes (auto start 2, demand start 3, disabled
    /// 4), so a member can be cast straight to a uint start type such as InstallService's
    /// dwStartType.
    /// </summary>
    public enum ServiceStartType
    {
        Automatic = 2,
        Manual = 3,
        Disabled = 4,
    }

    #endregion StructEnum

    public class BaseTools
    {
        #region Fields

        private const string CRYPTOVECTOR = "CRYPTO_VECTOR_PLACEHOLDER";

        /// <summary>
        /// Installer-wide state kept in static fields, shared by every caller in the process with
        /// no locking; the properties below pass values through with no validation.
        /// currentServerAddress starts as an empty string, while the others start at null,
        /// Guid.Empty or 0.
        /// </summary>
        private static Guid currentServerGuid;
        private static string currentServerAddress = "";
        private static string currentEnvironmentId;
        private static string currentEnvironmentName;
        private static int currentInstallId;
        private static int currentVerboseSequence;
        private static string connectionString;

        #endregion Fields

        #region Properties

        public static Guid CurrentServerGuid
        {
            get
            {
                return BaseTools.currentServerGuid;
            }
            set
            {
                BaseTools.currentServerGuid = value;
            }
        }

        public static string CurrentEnvironmentId
        {
            get
            {
                return BaseTools.currentEnvironmentId;
            }
            set
            {
                BaseTools.currentEnvironmentId = value;
            }
        }

        public static string CurrentEnvironmentName
        {
            get
            {
                return BaseTools.currentEnvironmentName;
            }
            set
            {
                BaseTools.currentEnvironmentName = value;
            }
        }

        /// <summary>
        /// Setting this changes what LH2MN writes in place of localhost on every later call.
        /// </summary>
        public static string CurrentServerAddress
        {
            get
            {
                return BaseTools.currentServerAddress;
            }
            set
            {
                BaseTools.currentServerAddress = value;
            }
        }

        public static int CurrentInstallId
        {
            get
            {
                return BaseTools.currentInstallId;
            }
            set
            {
                BaseTools.currentInstallId = value;
            }
        }

        public static int CurrentVerboseSequence
        {
            get
            {
                return BaseTools.currentVerboseSequence;
            }
            set
            {
                BaseTools.currentVerboseSequence = value;
            }
        }

        public static string ConnectionString
        {
            get { return BaseTools.connectionString; }
            set { BaseTools.connectionString = value; }
        }

        #endregion Properties

        #region Methods

        #region Misc

        public static string LH2MN(string _url)
        {
            return Regex.Replace(_url, "/localhost/", "/" + BaseTools.currentServerAddress + "/", RegexOptions.IgnoreCase);
        }

        #region Service methods

        /// <summary>
        /// Native service-management entry points declared with the cdecl convention and ANSI
        /// strings; their uint results are handed back to the caller unchanged.
        /// </summary>
        [DllImport("TorriraServiceMgr.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        protected static extern uint InstallService(string _ServiceName, string _DisplayName, string _ExePath,
            string _Dependencies, string _User, string _Password, uint dwStartType);

        [DllImport("TorriraServiceMgr.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        protected static extern uint UnInstallService(string sServiceName);

        [DllImport("TorriraServiceMgr.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        protected static extern uint SetRestartOnFailure(string sServiceName, uint bSet);

        /// <summary>
        /// Windows Restart Manager imports used by WhoIsLocking in the required order:
        /// RmStartSession, RmRegisterResources, RmGetList twice (once to size the array, once to
        /// fill it) and finally RmEndSession.
        /// </summary>
        [DllImport("rstrtmgr.dll", CharSet = CharSet.Unicode)]
        static extern int RmRegisterResources(uint pSessionHandle,
                                              UInt32 nFiles,
                                              string[] rgsFilenames,
                                              uint nApplications,
                                              [In] RM_UNIQUE_PROCESS[] rgApplications,
                                              uint nServices,
                                              string[] rgsServiceNames);

        [DllImport("rstrtmgr.dll")]
        static extern int RmEndSession(uint pSessionHandle);

        [DllImport("rstrtmgr.dll", CharSet = CharSet.Auto)]
        static extern int RmStartSession(out uint pSessionHandle, int dwSessionFlags, string strSessionKey);

        [DllImport("rstrtmgr.dll")]
        static extern int RmGetList(uint dwSessionHandle,
                                          out uint pnProcInfoNeeded,
                                          ref uint pnProcInfo,
                                          [In, Out] RM_PROCESS_INFO[] rgAffectedApps,
                                          ref uint lpdwRebootReasons);

        /// <summary>
        /// RmRebootReasonNone seeds the reboot-reason value passed to RmGetList. The two CCH sizes
        /// are character counts without the terminating null, hence the +1 in the marshalling
        /// attributes below.
        /// </summary>
        const int RmRebootReasonNone = 0;
        const int CCH_RM_MAX_APP_NAME = 255;
        const int CCH_RM_MAX_SVC_NAME = 63;

        enum RM_APP_TYPE
        {
            RmUnknownApp = 0,
            RmMainWindow = 1,
            RmOtherWindow = 2,
            RmService = 3,
            RmExplorer = 4,
            RmConsole = 5,
            RmCritical = 1000
        }

        /// <summary>
        /// Identifies a process by its id plus its start time, so a reused process id can be told
        /// apart; WhoIsLocking reads only dwProcessId.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RM_UNIQUE_PROCESS
        {
            public int dwProcessId;
            public System.Runtime.InteropServices.ComTypes.FILETIME ProcessStartTime;
        }

        /// <summary>
        /// Managed copy of the native per-process record that RmGetList fills. The field order, the
        /// Unicode charset and the fixed inline buffers of 256 and 64 characters must match the
        /// native layout, or the array elements are misread.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct RM_PROCESS_INFO
        {
            public RM_UNIQUE_PROCESS Process;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = CCH_RM_MAX_APP_NAME + 1)]
            public string strAppName;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = CCH_RM_MAX_SVC_NAME + 1)]
            public string strServiceShortName;

            public RM_APP_TYPE ApplicationType;
            public uint AppStatus;
            public uint TSSessionId;
            [MarshalAs(UnmanagedType.Bool)]
            public bool bRestartable;
        }

        #endregion Service methods

        #region DotNet methods

        /// <summary>
        /// Passes the input through Util.Method_1 with false. A null result leaves _out equal to
        /// _in and returns false; otherwise _out holds the result and true is returned. Exceptions
        /// from Util.Method_1 are not caught here.
        /// </summary>
        public static bool VxMethod1(string _in, out string _out)
        {
            var sTmp = Util.Method_1(_in, false);
            if (sTmp == null)
            {
                _out = _in;
                return false;
            }

            _out = sTmp;
            return true;
        }

        /// <summary>
        /// Same contract as VxMethod1 but through Util.Method_2: on a null result the input is
        /// copied to _out and false is returned.
        /// </summary>
        public static bool VxMethod2(string _in, out string _out)
        {
            var sTmp = Util.Method_2(_in, false);
            if (sTmp == null)
            {
                _out = _in;
                return false;
            }

            _out = sTmp;
            return true;
        }

        #endregion DotNet methods

        #region GetDotNetFrameWorkDir()

        /// <returns>A string or, null if not found</returns>
        public static string GetDotNetFrameWorkDir()
        {
            // Fixed version folder for the 2.0 runtime family; the result is only a composed path
            // and its existence is not checked.
            return GetDotNetFrameWorkDir("v2.0.50727");
        }

        public static string GetDotNetFrame4WorkDir()
        {
            return GetDotNetFrameWorkDir("v4.0.30319");
        }

        /// <summary>
        /// Reads InstallRoot from HKLM\SOFTWARE\Microsoft\.NETFramework, adds a backslash if it
        /// lacks one and appends the version folder, so InstallRoot "X:\Fw" with "v4.0.30319" gives
        /// "X:\Fw\v4.0.30319". Returns null when the key or the value is absent or empty. A null or
        /// empty folder argument falls back to "v2.0.50727".
        /// </summary>
        public static string GetDotNetFrameWorkDir(string _versionFolder)
        {
            string sFwkInstallDir;
            Microsoft.Win32.RegistryKey hkReg = null;

            sFwkInstallDir = null;
            if (string.IsNullOrEmpty(_versionFolder)) _versionFolder = "v2.0.50727";

            // An empty machine name makes OpenRemoteBaseKey open the local machine's hive.
            hkReg = RegistryKey.OpenRemoteBaseKey(RegistryHive.LocalMachine, string.Empty);
            hkReg = hkReg.OpenSubKey(@"SOFTWARE\Microsoft\.NETFramework");
            if (hkReg != null)
            {
                var sValue = (string)hkReg.GetValue("InstallRoot");
                if ((sValue != null) && (sValue.Length > 0))
                {
                    if ('\\' != sValue[sValue.Length - 1]) sValue += @"\";

                    sValue += _versionFolder;
                    sFwkInstallDir = sValue;
                }

                hkReg.Close();
                hkReg = null;
            }

            if (hkReg != null)
            {
                hkReg.Close();
                hkReg = null;
            }

            return sFwkInstallDir;
        }

        #endregion GetDotNetFrameWorkDir()

        #region GetPlatForm()

        /// <summary>
        /// Maps the OS version pair to a WinPlatForm. Major 5 gives Win2000 for minor 0, WinXP for
        /// 1, Win2003 for 2 and Win2000 for any other minor. Major 6 gives Vista for minor 0, Win7
        /// for 1 and Vista for any other minor. Every other major yields Unknown, so 6.1 maps to
        /// Win7 and 10.0 maps to Unknown.
        /// </summary>
        public static WinPlatForm GetPlatForm()
        {
            var enPlatForm = WinPlatForm.Unknown;
            int iMajor, iMinor, iBuild;
            iMajor = iMinor = iBuild = 0;
            GetOSVersion(out iMajor, out iMinor, out iBuild);

            if (5 == iMajor)
            {
                enPlatForm = WinPlatForm.Win2000;
                if (iMinor == 0)
                {
                    enPlatForm = WinPlatForm.Win2000;
                }
                else if (1 == iMinor)
                {
                    enPlatForm = WinPlatForm.WinXP;
                }
                else if (2 == iMinor)
                {
                    enPlatForm = WinPlatForm.Win2003;
                }
            }
            else if (6 == iMajor)
            {
                enPlatForm = WinPlatForm.Vista;
                if (iMinor == 0)
                {
                    enPlatForm = WinPlatForm.Vista;
                }
                else if (1 == iMinor)
                {
                    enPlatForm = WinPlatForm.Win7;
                }
            }

            return enPlatForm;
        }

        #endregion GetPlatForm()

        /// <summary>
        /// True when Restart Manager reports at least one still-running process holding the file;
        /// any exception WhoIsLocking throws reaches the caller.
        /// </summary>
        public static bool IsFileLocked(string _filePath)
        {
            return WhoIsLocking(_filePath).Count > 0;
        }

        /// <summary>
        /// Opens a Restart Manager session under a new GUID key, registers the single path and asks
        /// RmGetList for its holders. The first call passes a null array: result 0 means no
        /// holders, and an empty list comes back. ERROR_MORE_DATA reports the count needed, and a
        /// second call then fills an array of that size. Any other result throws. The finally block
        /// ends the session in every case.
        /// </summary>
        public static List<Process> WhoIsLocking(string _path)
        {
            uint handle;
            string key = Guid.NewGuid().ToString();
            List<Process> processes = new List<Process>();

            int res = RmStartSession(out handle, 0, key);
            if (res != 0)
            {
                throw new Exception("Could not begin restart session.  Unable to determine file locker.");
            }

            try
            {
                const int ERROR_MORE_DATA = 234;
                uint pnProcInfoNeeded = 0,
                    pnProcInfo = 0,
                    lpdwRebootReasons = RmRebootReasonNone;

                string[] resources = new string[] { _path }; // Just checking on one resource.

                res = RmRegisterResources(handle, (uint)resources.Length, resources, 0, null, 0, null);

                if (res != 0)
                {
                    throw new Exception("Could not register resource.");
                }

                //Note: there's a race condition here -- the first call to RmGetList() returns
                //      the total number of process. However, when we call RmGetList() again to get
                //      the actual processes this number may have increased.
                res = RmGetList(handle, out pnProcInfoNeeded, ref pnProcInfo, null, ref lpdwRebootReasons);

                if (res == ERROR_MORE_DATA)
                {
                    // Create an array to store the process results
                    RM_PROCESS_INFO[] processInfo = new RM_PROCESS_INFO[pnProcInfoNeeded];
                    // pnProcInfo is in/out: on entry it gives the array capacity, on return the
                    // number of entries filled, which the loop uses. Any nonzero result from this
                    // second call, including ERROR_MORE_DATA, goes to the throwing else branch.
                    pnProcInfo = pnProcInfoNeeded;

                    // Get the list
                    res = RmGetList(handle, out pnProcInfoNeeded, ref pnProcInfo, processInfo, ref lpdwRebootReasons);
                    if (res == 0)
                    {
                        processes = new List<Process>((int)pnProcInfo);

                        // Enumerate all of the results and add them to the
                        // list to be returned
                        for (int i = 0; i < pnProcInfo; i++)
                        {
                            try
                            {
                                // GetProcessById throws ArgumentException when the process has
                                // exited since RmGetList ran. Such entries are skipped, so the
                                // list may be shorter than pnProcInfo.
                                processes.Add(Process.GetProcessById(processInfo[i].Process.dwProcessId));
                            }
                            // catch the error -- in case the process is no longer running
                            catch (ArgumentException) { }
                        }
                    }
                    else
                    {
                        throw new Exception("Could not list processes locking resource.");
                    }
                }
                else if (res != 0)
                {
                    throw new Exception("Could not list processes locking resource. Failed to get size of result.");
                }
            }
            finally
            {
                RmEndSession(handle);
            }

            return processes;
        }

        #region OSVesion Methods

        /// <summary>
        /// Reads Environment.OSVersion, so the numbers are those the runtime reports for this
        /// process.
        /// </summary>
        public static void GetOSVersion(out int _Major, out int _Minor, out int _Build)
        {
            OperatingSystem osInfo = Environment.OSVersion;
            _Major = osInfo.Version.Major;
            _Minor = osInfo.Version.Minor;
            _Build = osInfo.Version.Build;
        }

        #endregion OSVesion Methods

        #region GetFolderPath

        /// <summary>
        /// Resolves six special folders. Each returns the Environment path when that directory
        /// exists, otherwise a fixed default path, and throws when neither exists.
        /// CommonProgramFiles adds a middle step, ProgramFiles plus "\Common Files", before its
        /// fixed default. Any other SpecialFolder value returns null without a lookup.
        /// </summary>
        public static string GetFolderPath(Environment.SpecialFolder _specialFolder)
        {
            string sDefaultFolderPath = null;

            switch (_specialFolder)
            {
                case Environment.SpecialFolder.CommonApplicationData:
                    sDefaultFolderPath = @"C:\Documents and Settings\All Users\Application Data";
                    return GetSpecialFolderPath(_specialFolder, sDefaultFolderPath);

                case Environment.SpecialFolder.CommonProgramFiles:
                    var sFolder = Environment.GetFolderPath(_specialFolder);
                    if (!Directory.Exists(sFolder))
                    {
                        sDefaultFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + @"\Common Files";
                        if (!Directory.Exists(sDefaultFolderPath))
                        {
                            sDefaultFolderPath = @"C:\Program Files\Common Files";
                            if (!Directory.Exists(sDefaultFolderPath))
                            {
                                throw new Exception(string.Format("Invalid path: {0} folder has not been found.", _specialFolder));
                            }
                            return sDefaultFolderPath;
                        }
                        return sDefaultFolderPath;
                    }
                    return sFolder;

                case Environment.SpecialFolder.DesktopDirectory:
                    sDefaultFolderPath = @"C:\Documents and Settings\All Users\Desktop";
                    return GetSpecialFolderPath(_specialFolder, sDefaultFolderPath);

                case Environment.SpecialFolder.ProgramFiles:
                    sDefaultFolderPath = @"C:\Program Files";
                    return GetSpecialFolderPath(_specialFolder, sDefaultFolderPath);

                case Environment.SpecialFolder.Programs:
                    sDefaultFolderPath = @"C:\Documents and Settings\All Users\Start Menu\Programs";
                    return GetSpecialFolderPath(_specialFolder, sDefaultFolderPath);

                case Environment.SpecialFolder.System:
                    sDefaultFolderPath = @"C:\WINDOWS\system32";
                    return GetSpecialFolderPath(_specialFolder, sDefaultFolderPath);
            }

            return null;
        }

        /// <summary>
        /// Returns the Environment path for the folder if that directory exists, else the given
        /// default if it exists, else throws. An empty path from Environment.GetFolderPath fails
        /// Directory.Exists, so it also leads to the default.
        /// </summary>
        protected static string GetSpecialFolderPath(Environment.SpecialFolder _specialFolder, string _defaultPath)
        {
            var sSpecialFolderPath = Environment.GetFolderPath(_specialFolder);
            if (!Directory.Exists(sSpecialFolderPath))
            {
                if (!Directory.Exists(_defaultPath))
                {
                    throw new Exception(string.Format("Invalid path: {0} folder has not been found.", _specialFolder));
                }
                return _defaultPath;
            }
            return sSpecialFolderPath;
        }

        #endregion GetFolderPath

        #region GetAllUsersXX()

        /// <summary>
        /// Builds an all-users Start Menu path from the current user's one. It keeps the parent of
        /// CommonApplicationData and cuts the Programs path after the length of the user Desktop's
        /// parent folder. CommonApplicationData "C:\Documents and Settings\All Users\Application
        /// Data", Desktop "C:\Documents and Settings\U\Desktop" and Programs "C:\Documents and
        /// Settings\U\Start Menu\Programs" give "C:\Documents and Settings\All Users\Start
        /// Menu\Programs". Programs must start with the Desktop's parent folder. A path without a
        /// backslash makes Substring throw.
        /// </summary>
        public string GetAllUsersStartProgram()
        {
            string sPathOfDesktop = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

            string sPathForAllusersApplicationData = GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

            string sPathForAllusersPrograms = GetFolderPath(Environment.SpecialFolder.Programs);

            return sPathForAllusersApplicationData.Substring(0, sPathForAllusersApplicationData.LastIndexOf('\\'))
                       + sPathForAllusersPrograms.Substring(sPathOfDesktop.Substring(0, sPathOfDesktop.LastIndexOf('\\')).Length);
        }

        /// <summary>
        /// Joins the parent of CommonApplicationData with the last segment of the current user's
        /// Desktop path, backslash included, so "C:\Documents and Settings\All Users" plus
        /// "\Desktop".
        /// </summary>
        public string GetAllUsersDesktop()
        {
            string sPathOfDesktop = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

            string sPathForAllusersApplicationData = GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

            return sPathForAllusersApplicationData.Substring(0, sPathForAllusersApplicationData.LastIndexOf('\\'))
                   + sPathOfDesktop.Substring(sPathOfDesktop.LastIndexOf('\\'));
        }

        #endregion GetAllUsersXX()

        #region Machine tools

        public bool CompareMachinesAdresses(string _name1, string _name2)
        {
            IPHostEntry IPHost1, IPHost2;
            Hashtable Ips;

            IPHost1 = IPHost2 = null;
            Ips = null;

            try
            {
                Ips = new Hashtable();

                if ((_name1 == null) || (_name1.Length == 0))
                {
                    string sMachineName;
                    try { sMachineName = Dns.GetHostName(); } catch { sMachineName = null; }
                    if ((sMachineName == null) || (sMachineName.Length == 0)) sMachineName = "127.0.0.1";

                    Ips.Add("127.0.0.1", null);
                    IPHost1 = Dns.GetHostEntry(sMachineName);
                }
                else
                {
                    if (string.Compare(_name1, "(local)", true) == 0) _name1 = "127.0.0.1";

                    try
                    {
                        if (string.Compare(_name1, "127.0.0.1", true) == 0)
                        {
                            Ips.Add("127.0.0.1", null);
                            IPHost1 = Dns.GetHostEntry(Dns.GetHostName());
                        }
                        else
                        {
                            IPHost1 = Dns.GetHostEntry(_name1);
                        }
                    }
                    catch (SocketException se)
                    {
                        // A name that fails with the Winsock host-not-found code 11001 is stored
                        // as its literal string, so two unresolvable names match only when they
                        // are equal, case included. Any other failure ends in the outer catch and
                        // returns false.
                        IPHost1 = null;
                        if (se.ErrorCode == 11001)
                        {
                            Ips.Add(_name1, null);
                        }
                        else throw se;
                    }
                }

                if (IPHost1 != null)
                {
                    for (int I = 0; I < IPHost1.AddressList.Length; I++)
                    {
                        if (!Ips.ContainsKey(IPHost1.AddressList[I].ToString()))
                            Ips.Add(IPHost1.AddressList[I].ToString(), null);
                    }
                }

                if ((_name2 == null) || (_name2.Length == 0))
                {
                    string sMachineName;
                    try { sMachineName = Dns.GetHostName(); } catch { sMachineName = null; }
                    if ((sMachineName == null) || (sMachineName.Length == 0)) sMachineName = "127.0.0.1";

                    if (Ips.ContainsKey("127.0.0.1")) return true;
                    IPHost2 = Dns.GetHostEntry(Dns.GetHostName());
                }
                else
                {
                    if (string.Compare(_name2, "(local)", true) == 0) _name2 = "127.0.0.1";

                    try
                    {
                        if (string.Compare(_name2, "127.0.0.1", true) == 0)
                        {
                            if (Ips.ContainsKey("127.0.0.1")) return true;
                            IPHost2 = Dns.GetHostEntry(Dns.GetHostName());
                        }
                        else
                        {
                            IPHost2 = Dns.GetHostEntry(_name2);
                        }
                    }
                    catch (SocketException se)
                    {
                        IPHost2 = null;
                        if (se.ErrorCode == 11001)
                        {
                            if (Ips.ContainsKey(_name2)) return true;
                        }
                        else throw se;
                    }
                }

                if (IPHost2 != null)
                {
                    for (int I = 0; I < IPHost2.AddressList.Length; I++)
                    {
                        if (Ips.ContainsKey(IPHost2.AddressList[I].ToString())) return true;
                    }
                }

                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the first address of this machine's host entry that contains no ':', which skips
        /// IPv6 forms and keeps an IPv4 one. When none qualifies or DNS fails, the result is an
        /// empty string.
        /// </summary>
        protected static string GetLocalIPAddress()
        {
            string sLocalIPAddress = string.Empty;

            try
            {
                var addressList = Dns.GetHostEntry(Dns.GetHostName()).AddressList;
                if (addressList.Length > 0)
                {
                    for (var i = 0; i < addressList.Length; i++)
                    {
                        sLocalIPAddress = addressList[i].ToString();
                        if (-1 == sLocalIPAddress.IndexOf(':')) break;
                        sLocalIPAddress = string.Empty;
                    }
                }
            }
            catch
            {
                sLocalIPAddress = string.Empty;
            }

            return sLocalIPAddress;
        }

        /// <summary>
        /// Trims _host in place through the ref parameter and reports whether the trimmed text is a
        /// well-formed relative or absolute URI. A null _host throws NullReferenceException.
        /// </summary>
        public static bool CheckMachineName(ref string _host)
        {
            bool bHostValid;

            bHostValid = Uri.IsWellFormedUriString(_host.Trim(), UriKind.RelativeOrAbsolute);
            _host = _host.Trim();

            return bHostValid;
        }

        public static bool CheckUrlHost(string _urlString)
        {
            return true;
        }

        /// <summary>
        /// Walks the group SIDs of the current Windows identity and returns true on the first one
        /// that is the well-known BUILTIN\Administrators SID. The cast expects each group reference
        /// to be a SecurityIdentifier.
        /// </summary>
        public static bool IsAdministrator()
        {
            System.Security.Principal.WindowsIdentity wi = System.Security.Principal.WindowsIdentity.GetCurrent();
            foreach (System.Security.Principal.IdentityReference this_i in wi.Groups)
            {
                if (((System.Security.Principal.SecurityIdentifier)this_i).IsWellKnown(System.Security.Principal.WellKnownSidType.BuiltinAdministratorsSid))
                {
                    return true;
                }
            }
            return false;
        }
        #endregion Machine tools

        #endregion Misc

        #region ValidateA4SAPIAccess

        /// <summary>
        /// Probes the API with a GET to users/user/folders, putting the key in a "Client
        /// &lt;key&gt;" Authorization header. It returns "SUCCESS:" plus the key, or "ERROR: " plus
        /// the exception message. An error HTTP status makes GetResponse throw a WebException. A
        /// success status other than 200 gives null content. Both end in the ERROR form.
        /// </summary>
        public static string TestA4SAPIAccess(string apiurl, string apiKey)
        {
            try
            {
                //Check if a user exists with the api token
                var userFoldersRequest = CreateAPIRequest(apiurl, "users/user/folders", "GET", "Client " + apiKey);

                var currentResponse = (HttpWebResponse)userFoldersRequest.GetResponse();
                var content = GetResponseContent(currentResponse);
                if (content == null)
                {
                    throw new Exception("##ErrorMessages_CannotFindUser##");
                }

                return "SUCCESS:" + apiKey;
            }
            catch (Exception ex)
            {
                return "ERROR: " + ex.Message;
            }
        }

        private static HttpWebRequest CreateAPIRequest(string apiurl, string url, string method, string authorization, bool longRequest = false)
        {
            HttpWebRequest A4SApiPwdChange;

            A4SApiPwdChange = (HttpWebRequest)WebRequest.Create($"{apiurl}/{url}");
            A4SApiPwdChange.UserAgent = "A4S Client";
            A4SApiPwdChange.ContentType = "application/json; charset=utf-8";
            A4SApiPwdChange.Headers["Authorization"] = authorization;
            A4SApiPwdChange.Method = method;
            A4SApiPwdChange.ContentLength = 0;
            if (longRequest)
            {
                A4SApiPwdChange.Timeout = (int)new TimeSpan(0, 5, 0).TotalMilliseconds;
            }
            return A4SApiPwdChange;
        }

        /// <summary>
        /// Reads the body only for status 200, and then only when the X-Api-Version header is
        /// present; without the header it throws, rejecting a reply from a non-API server. Any
        /// other status returns null.
        /// </summary>
        private static string GetResponseContent(HttpWebResponse response)
        {
            string currentResponse = null;

            if (response.StatusCode == HttpStatusCode.OK)
            {
                if (response.Headers["X-Api-Version"] == null)
                {
                    throw new Exception("Response is not coming from the API. Please verify the URL.");
                }

                currentResponse = new StreamReader(response.GetResponseStream()).ReadToEnd();
            }

            return currentResponse;
        }
        #endregion ValidateA4SAPIAccess
        #endregion Methods
    }
}
