/*
 * Static helpers for a service configuration tool. They call NetApi32 to add, delete, query and
 * list user accounts, to list the local machine plus names from server enumeration, and to list a
 * user's local groups. Other helpers show message boxes whose caption and text come from a
 * ServNoSrvConfig.resx file, and split an int into its low and high words. Every list-building
 * routine follows one path: a single native call allocates a buffer, the code walks it record by
 * record by adding the managed struct size to the pointer, and then frees it through NetApi32. The
 * structs here must match the native layouts field for field. A second class, TELImport, binds the
 * exports of a telephony switch library that list, copy, create, set and unload providers.
 */
using System;
using System.IO;
using System.Management;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Resources;
using System.Configuration.Install;
using System.Runtime.InteropServices;
using DrameVio;
using System.ServiceProcess;
using CoreVOXOPS;

namespace CallaBex.Global
{
     /// <summary>
     /// The class keeps no instance or static state of its own; the only shared values are the
     /// constants below.
     /// </summary>
     public static  class ServiceConfigGlobal
    {
         /// <summary>
         /// Named platform ids with explicit values from 300 to 700 in steps of 100, so reordering
         /// the members does not change their numbers.
         /// </summary>
         public enum Platform
         {
             /// <summary>
             /// PLATFORM_ID_DOS
             /// </summary>
             PLATFORM_ID_DOS = 300,

             /// <summary>
             /// PLATFORM_ID_OS2
             /// </summary>
             PLATFORM_ID_OS2 = 400,

             /// <summary>
             /// PLATFORM_ID_NT
             /// </summary>
             PLATFORM_ID_NT = 500,

             /// <summary>
             /// PLATFORM_ID_OSF
             /// </summary>
             PLATFORM_ID_OSF = 600,

             /// <summary>
             /// PLATFORM_ID_VMS
             /// </summary>
             PLATFORM_ID_VMS = 700
         }


        /// <summary>
        /// Backed by uint and holding the same two values as the SV_TYPE_WORKSTATION and
        /// SV_TYPE_SERVER constants below.
        /// </summary>
        private enum ServerTypes: uint
        {
            /// <summary>
            /// SV_TYPE_WORKSTATION
            /// </summary>
            WorkStation = 1,
            /// <summary>
            /// SV_TYPE_SERVER
            /// </summary>
            Server = 2
        };

        #region unused
        /// <summary>
        /// Passed as the info level to NetApi32.NetServerEnum in getNetworkComputers, which selects
        /// the 100-level record that MachineInfo mirrors.
        /// </summary>
        const uint LVL_100 = 100;
        /// <summary>
        /// Matches the -1 literal passed as prefmaxlen in EnumUser and getNetWorkUsers.
        /// </summary>
        const int MAX_PREFERRED_LENGTH = -1;
        const uint SV_TYPE_WORKSTATION = 1;
        const uint SV_TYPE_SERVER = 2;
        /// <summary>
        /// Declared uint because 0x80000000 is outside the range of int.
        /// </summary>
        const uint SV_TYPE_DOMAIN_ENUM = 0x80000000;
        [DllImport("Netapi32.dll")]
        static extern int NetUserAdd([MarshalAs(UnmanagedType.LPWStr)] string servername, int level, ref USER_INFO_1 buf, int parm_err);
        [DllImport("Netapi32.dll")]
        static extern int NetUserDel([MarshalAs(UnmanagedType.LPWStr)] string servername, [MarshalAs(UnmanagedType.LPWStr)] string username);
        [DllImport("Netapi32.dll")]
        static extern int NetUserGetInfo([MarshalAs(UnmanagedType.LPWStr)] string servername, [MarshalAs(UnmanagedType.LPWStr)] string username, int level, out IntPtr bufptr);
        [DllImport("Netapi32.dll")]
        static extern int NetUserSetInfo([MarshalAs(UnmanagedType.LPWStr)] string servername, [MarshalAs(UnmanagedType.LPWStr)] string username, int level, ref USER_INFO_1 buf, int error);
        [DllImport("Netapi32.dll")]
        static extern int NetUserEnum([MarshalAs(UnmanagedType.LPWStr)] string servername, int level, int filter, out IntPtr bufptr, int prefmaxlen, out int entriesread, out int totalentries, out int resume_handle);
        [DllImport("Netapi32.dll")]
        public static extern int NetUserGetLocalGroups([MarshalAs(UnmanagedType.LPWStr)] string servername, [MarshalAs(UnmanagedType.LPWStr)] string username, int level, int flags, out IntPtr bufptr, int prefmaxlen, out int entriesread, out int totalentries);
        
        /// <summary>
        /// Get Network Computer
        /// </summary>
        [DllImport("Netapi32.dll")]
        private static extern int NetServerEnum([MarshalAs(UnmanagedType.LPWStr)]string servername, int level,  out IntPtr bufptr, int prefmaxlen, ref int entriesread, ref int totalentries, int servertype, [MarshalAs(UnmanagedType.LPWStr)]string domain, IntPtr resume_handle);
        #endregion
        /// <summary>
        /// Add a network user to signed on by the current user
        /// </summary>
        /// <param name="_userName">User Name to add</param>
        /// <param name="_password">Use Password</param>
        /// <param name="_server">Server</param>
        /// <param name="_usrPriv">User Privilege Level</param>
        /// <param name="_comment">Users Comments</param>
        /// <param name="_usrFlag">User's Flags</param>
        /// <returns>Returns true if the user is added</returns>
        public static bool AddNetWorkUser(string _userName, string _password, string _server, int _usrPriv, string _comment, int _usrFlag)
        {
            // A new struct starts zeroed, so usri1_password_age stays 0 because nothing below sets
            // it.
            USER_INFO_1 uiInfo = new USER_INFO_1();
            
            

            /*  Setup the user info structure  */

            uiInfo.usri1_name = _userName;
            uiInfo.usri1_password = _password;
            uiInfo.usri1_priv = _usrPriv;
            uiInfo.usri1_home_dir = null;
            uiInfo.comment = _comment;
            uiInfo.usri1_flags = _usrFlag;
            uiInfo.usri1_script_path = null;

            // Level 1 tells NetUserAdd to read the buffer as USER_INFO_1, and a null _server means
            // the local computer. Any nonzero status becomes false and the status code itself is
            // discarded.
            if (NetUserAdd(_server, 1, ref uiInfo, 0) != 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Deletes the network user
        /// </summary>
        /// <param name="_userName">User Name to delete</param>
        public static void DeleteUser(string _userName)
        {
            // A null server name targets the local computer, and a failure is reported only
            // through the message box, so callers cannot detect it.
            if (NetUserDel(null, _userName) != 0)
            {
                MessageBox.Show("Error Removing User", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// List the user info
        /// </summary>
        public static void GetUserInfo(string _userName)
        {
            IntPtr intPtr;
            USER_INFO_1 userInfo1 = new USER_INFO_1();
            int iVal = 0;

            // The status is checked before intPtr is read, because a failed call leaves nothing to
            // marshal.
            iVal = NetUserGetInfo(null, _userName, 1, out intPtr);
            if (iVal != 0)
            {
                MessageBox.Show("Error Getting User Info", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            // Copies the native record into a managed struct, turning its string pointers into
            // managed strings.
            userInfo1 = (USER_INFO_1)Marshal.PtrToStructure(intPtr, typeof(USER_INFO_1));

            MessageBox.Show("Users Name: " + userInfo1.usri1_name + " Users Comments: " + userInfo1.comment + " Users Privilege Level: " + userInfo1.usri1_priv.ToString());
        }

        /// <summary>
        /// Does nothing
        /// </summary>
        public static void SetUserInfo(string _userName)
        {
        }
        /// <summary>
        /// This is the structure of the USER_INFO_0 block
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct USER_INFO_0
        {
            /// <summary>
            /// Username as string
            /// </summary>
            [MarshalAs(UnmanagedType.LPWStr)]
            public string Username;
        }

        /// <summary>
        /// This is the structure of the USER_INFO_1 block
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct USER_INFO_1
        {
            /// <summary>
            /// name of the entry
            /// </summary> 
            public string usri1_name;
            /// <summary>
            /// password
            /// </summary> 
            public string usri1_password;
            /// <summary>
            /// age of the password
            /// </summary> 
            public int usri1_password_age;
            /// <summary>
            /// privilege level
            /// </summary> 
            public int usri1_priv;
            /// <summary>
            /// home directory
            /// </summary> 
            public string usri1_home_dir;
            /// <summary>
            /// Comment
            /// </summary> 
            public string comment;
            /// <summary>
            /// flags (or'ed USER_ bits)
            /// </summary> 
            public int usri1_flags;
            /// <summary>
            /// Script path
            /// </summary>
            public string usri1_script_path;
        }

        /// <summary>
        /// Enumerate the users
        /// </summary>
        public static int NetEnumUser([MarshalAs(UnmanagedType.LPWStr)]string servername, int level, int filter, ref IntPtr bufptr, int prefmaxlen, ref int entriesread, ref int totalentries, ref int resume_handle)
        {
            // These resets are overwritten by the out arguments of NetUserEnum, so the incoming
            // resume_handle is never forwarded and each call starts a fresh enumeration; the
            // returned status is the API's own code.
            bufptr = IntPtr.Zero;
            entriesread = 0;
            totalentries = 0;
            resume_handle = 0;
            return NetUserEnum(servername, level, filter, out bufptr, prefmaxlen, out entriesread, out totalentries, out resume_handle);
        }

        /// <summary>
        /// This is the actual call to Enumerate users
        /// </summary>
        public static void EnumUser()
        {
            int entriesread = 0;
            int totalentries = 0;
            int resume = 0;
            IntPtr buffer;

            // The status code is not checked; only entriesread decides whether the buffer is read
            // and freed.
            NetUserEnum(null, 0, 2, out buffer, -1, out entriesread, out totalentries, out resume);
            if (entriesread > 0)
            {
                USER_INFO_0[] info = new USER_INFO_0[entriesread];
                IntPtr iter = buffer;
                for (int i = 0; i < entriesread; i++)
                {
                    info[i] = (USER_INFO_0)Marshal.PtrToStructure(iter, typeof(USER_INFO_0));
                    // USER_INFO_0 holds one string pointer, so each step advances by one pointer
                    // width to the next record.
                    iter = (IntPtr)((int)iter + Marshal.SizeOf(typeof(USER_INFO_0)));
                    MessageBox.Show(info[i].Username);
                }
                NetApi32.NetApiBufferFree(buffer);
            }
        }

        /// <summary>
        /// This is the structure NetUserGetLocalGroups returns
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct LOCALGROUP_USERS_INFO_0
        {
            public string groupname;
        }

        /// <summary>
        /// This the method to make the call to get local groups to which a user belongs
        /// </summary>
        public static void GetLocalGroup()
        {
            int entriesRead = 0;
            int totalEntries = 0;
            IntPtr buffer = IntPtr.Zero;

            /* The below call will get all the local groups to which the user Administrator belongs */

            NetUserGetLocalGroups(null, "Administrator", 0, 0, out buffer, 0x400, out entriesRead, out totalEntries);

            // The 0x400 (1024-byte) preferred length can cap the result, so entriesRead may be
            // less than totalEntries; only the records actually returned are walked.
            if (entriesRead > 0)
            {
                LOCALGROUP_USERS_INFO_0[] users = new LOCALGROUP_USERS_INFO_0[entriesRead];
                IntPtr iter = buffer;
                for (int i = 0; i < entriesRead; i++)
                {
                    users[i] = (LOCALGROUP_USERS_INFO_0)Marshal.PtrToStructure(iter, typeof(LOCALGROUP_USERS_INFO_0));
                    iter = (IntPtr)((int)iter + Marshal.SizeOf(typeof(LOCALGROUP_USERS_INFO_0)));
                    MessageBox.Show(users[i].groupname);
                }
                NetApi32.NetBufferFree(buffer);
            }
        }

        public static void ShowMessageBoxInfo(Form Handle, string skey, string _defaultValue)
        {

            // The caption is looked up under FORM_MAIN_CAPTION, and the literal title is used when
            // the resource file or key cannot be read.
            string caption = ReadTorriraResourceValue("FORM_MAIN_CAPTION", "Torrira ServNo Server Config");
            string _value = string.Empty;

            // A null or empty key skips the file lookup and shows _defaultValue as given.
            if (string.IsNullOrEmpty(skey))
                _value = _defaultValue;
            else
                _value = ReadTorriraResourceValue(skey, _defaultValue);
            MessageBox.Show((IWin32Window) Handle,_value, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }



        /// <summary>
        /// Unlike the other two helpers, sValue is shown as given and is not looked up as a key.
        /// The result is DialogResult.Yes or DialogResult.No, and the form becomes the owner
        /// window.
        /// </summary>
        public static DialogResult ShowMessageBoxQuestion(Form oForm, string sValue)
        {
                string caption = ReadTorriraResourceValue("FORM_MAIN_CAPTION", "Torrira ServNo Server Config");

                return
                MessageBox.Show((IWin32Window)oForm, sValue, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }



        public static void ShowMessageBoxError(Form Handle, string _key, string _defaultValue)
        {
            // IF VALUE IS NOT SET CALL THE FUNCTION READ INTO THIS VALUE
            string caption = ReadTorriraResourceValue("FORM_MAIN_CAPTION", "Torrira ServNo Server Config");
            string _value = string.Empty;

            // Same key rule as ShowMessageBoxInfo; only the icon differs, Hand instead of
            // Information.
            if (string.IsNullOrEmpty(_key))
                _value = _defaultValue;
            else
                _value = ReadTorriraResourceValue(_key, _defaultValue);

            MessageBox.Show((IWin32Window) Handle,_value, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        public static string ReadTorriraResourceValue(string _key, string _defaultValue)
        {
            string strResult = string.Empty;
            try
            {
                // The relative file name is resolved against the process's current working
                // directory, not the executable's folder.
                if (File.Exists("ServNoSrvConfig.resx"))
                {
                    ResXResourceReader reader = new ResXResourceReader("ServNoSrvConfig.resx");

                    if (reader != null)
                    {
                        // The whole file is scanned linearly on every call, and the first entry
                        // whose key matches exactly, case included, wins. If the file exists but
                        // has no such key, strResult stays empty rather than taking _defaultValue.
                        foreach (DictionaryEntry data in reader)
                        {
                            if (_key == data.Key.ToString())
                            {
                                strResult = data.Value.ToString();
                                break;
                            }
                        }
                        reader.Close();

                    }
                    else
                        strResult = _defaultValue;
                }
                else
                {
                    strResult = _defaultValue;
                }

            }
            catch (Exception)
            {
                // Any exception while opening or parsing the file falls back to _defaultValue.
                strResult = _defaultValue;
            }

            return strResult;
        }

        public static int LoWord(int dwValue)
        {
            // Masks the lower 16 bits; for 0x12345678 the result is 0x5678.
            return (dwValue & 0xFFFF);
        }

        /// <summary>
        /// Return the high word of value
        /// </summary>
        /// <param name="dwValue">The Value</param>
        public static int HiWord(int dwValue)
        {
            // Shifts right before masking, so 0x12345678 gives 0x1234. For -1 the arithmetic shift
            // keeps the sign bits, and the mask still yields 0xFFFF.
            return ((dwValue >> 0x10) & 0xFFFF);
        }


        /// <summary>
        /// Read from the server enumeration buffer in getNetworkComputers; the field order, a
        /// four-byte platform id and then a wide-string pointer, must match the native record.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct MachineInfo
        {
            [MarshalAs(UnmanagedType.U4)]
            public uint platformId;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string serverName;
        }

        /// <summary>
        /// Same layout as MachineInfo, so either struct can read a 100-level server record.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct SERVERINFO_100
        {
            [MarshalAs(UnmanagedType.U4)]
            public uint platformId;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string serverName;
        }

        public static List<string> getNetworkComputers()
        {
            // for holding the list of found server names
            List<string> tlst = new List<string>();
            IntPtr pBuffer = IntPtr.Zero;
            try
            {
                // The local machine is always first, written with two leading backslashes, while
                // enumerated names are added exactly as returned.
                tlst.Add(@"\\" + Environment.MachineName);
                int totalRead = 0;
                int rtnCnt = 0;
                // A nonzero status skips the walk, so the list then holds only the local machine.
                if (NetApi32.NetServerEnum(null, ServiceConfigGlobal.LVL_100, out pBuffer, uint.MaxValue, ref rtnCnt, ref totalRead, NetApi32.SV_101_TYPES.SV_TYPE_DOMAIN_ENUM, null, IntPtr.Zero) == 0)
                {
                    MachineInfo mI;
                    IntPtr pEntry = pBuffer;
                    for (Int32 i = 0; i < rtnCnt; i++)
                    {
                        mI = (MachineInfo)Marshal.PtrToStructure(pEntry, typeof(MachineInfo));
                        // Records with a null or empty name are skipped, but the pointer still
                        // advances past them.
                        if (!String.IsNullOrEmpty(mI.serverName))
                        {
                            tlst.Add(mI.serverName);
                        }

                        // offset the pointer
                        pEntry = (IntPtr)((long)pEntry + Marshal.SizeOf(mI));
                    }
                }
            }
            finally
            {
                // dont forget to clean up
                if (((long)pBuffer) != 0)
                {
                    // The buffer is freed only if the call allocated one, and the finally block
                    // also runs when marshaling throws.
                    NetApi32.NetApiBufferFree(pBuffer);
                }
            }
            return tlst;
        }


        /// <summary>
        /// Reads all users from a server - use NULL for local computer
        /// </summary>
        public static List<string> getNetWorkUsers(string _serverName)
        {
            int entriesread = 0, totalentries = 0, resume = 0;
            IntPtr buffer = IntPtr.Zero;
            List<string> tlst = new List<string>();
            try
            {
                // The status is ignored and only entriesread is used; the resume handle is not
                // passed back, so only the first batch of accounts is returned.
                NetUserEnum(_serverName, 0, 2, out buffer, -1, out entriesread, out totalentries, out resume);

                if (entriesread > 0)
                {
                    USER_INFO_0[] info = new USER_INFO_0[entriesread];
                    IntPtr iter = buffer;
                    for (int i = 0; i < entriesread; i++)
                    {
                        info[i] = (USER_INFO_0)Marshal.PtrToStructure(iter, typeof(USER_INFO_0));
                        iter = (IntPtr)((int)iter + Marshal.SizeOf(typeof(USER_INFO_0)));
                        tlst.Add(info[i].Username);
                    }
                    //free the resources
                    NetApi32.NetApiBufferFree(buffer);
                    // Clearing the pointer after the free stops the finally block from freeing the
                    // same buffer a second time.
                    buffer = IntPtr.Zero;
                }
            }
            finally
            {
                // always clean up
                if (((long)buffer) != 0)
                {
                    NetApi32.NetApiBufferFree(buffer);
                }
            }
            return tlst;
        }
    }


    /// <summary>
    /// Binds exports of VxP_TlSwitch.dll with the cdecl convention and ANSI strings; names and
    /// paths are passed as caller-built byte arrays, not as strings.
    /// </summary>
    public static class TELImport
    {
        #region "Telephony unmanagd api methods"
        [DllImport("VxP_TlSwitch.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern int TL_GetListOfProvider(byte[] bufptr, out int bufLen);

        [DllImport("VxP_TlSwitch.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern int TL_CopyProvider(byte[] providerName, byte[] providerPath);

        [DllImport("VxP_TlSwitch.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern int TL_CreateNewProvider(byte[] providerName, byte[] providerType, byte[] providerPath);

        [DllImport("VxP_TlSwitch.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern int TL_SetTelephonyProvider(byte[] providerName, IntPtr xmlConfig);

        /// <summary>
        /// The bool result uses the default marshaling, a four-byte Win32 BOOL.
        /// </summary>
        [DllImport("VxP_TlSwitch.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern bool TL_UnloadProvider(int drvHandle);

        [DllImport("VxP_TlSwitch.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern int TL_ConfigShow(int drvHandle);

        /// <summary>
        /// Public overload that forwards to the private native entry with a zero config pointer, so
        /// callers never pass XML configuration.
        /// </summary>
        public static int TL_SetTelephonyProvider(byte[] providerName)
        {
            return TL_SetTelephonyProvider(providerName, Config_NULL);
        }
        #endregion"Telephony unmanagd api methods"
        /// <summary>
        /// Static initializers run before the type's methods are first used, so the wrapper always
        /// sees IntPtr.Zero here.
        /// </summary>
        private static IntPtr Config_NULL = IntPtr.Zero;
    }
}
