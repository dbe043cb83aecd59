using System;
using System.Runtime.InteropServices;

namespace Torrira.ProntoEventClient
{
    /// <summary>
    /// Entry points and structures of the Pronto event driver (VxP_ProntoEventC.dll), the native
    /// client of the Pronto server's event service, as ProntoEventClient calls them. The driver and
    /// the Pronto server come with the dialer installation, not with this code.
    /// </summary>
    public static class ProntoEventCDLL
    {
        private const string DLL = "VxP_ProntoEventC.dll";

        /// <summary>Who frees a delivered event: the driver, or the receiver through PSE_DeleteEvent.</summary>
        public enum PSE_CALL_BACK_EVENT_MODE
        {
            PSE_CALL_BACK_EVENT_AUTO_RELEASE = 0,
            PSE_CALL_BACK_EVENT_USER_RELEASE = 1
        }

        /// <summary>One event: its kind (new, deleted, update, all data), the structure type and a
        /// sequence of SequenceLength pointers to name/value pairs.</summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct PSE_EVENT_STRUCT
        {
            public uint EventType;
            public uint StructType;
            public uint Index;
            public byte ProntoId;
            public uint SequenceLength;
            public IntPtr NameValueSequence;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct PSE_NAME_VALUE_STRUCT
        {
            public string Name;
            public string Value;
        }

        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern bool PSE_LoadDlldotnet(string _namingServiceAddress, string _appPoolName);

        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void PSE_UnloadDll();

        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern int PSE_BindStd(string _serverName, byte _prontoNo, ProntoEventClient.StdCallBackServerStateFct _serverStateFct, ref ulong _handle, PSE_CALL_BACK_EVENT_MODE _mode);

        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PSE_SetStdEventCallBackFct(ulong _handle, ProntoEventClient.StdCallBackEventFct _eventFct);

        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PSE_RegisterEvent(ulong _handle, uint _requestedStructures);

        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PSE_ReceiveAllData(ulong _handle, uint _requestedStructures);

        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PSE_Unbind(ulong _handle);

        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PSE_DeleteEvent(ulong _handle, IntPtr _event);

        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool PSE_CheckServerActive(ulong _handle);
    }
}
