/*
 * Declares P/Invoke bindings to the native vxp_SProClient.dll and the numeric constants passed to
 * them: a 32-bit option mask built from single-bit flags, and a small set of licence-type numbers.
 * The class holds no fields of its own, so whatever is written through the VXP_SP_Set* calls or
 * read back through the Get* calls is kept by the native library between calls. The ushort filled
 * in by VXP_SP_GetControlCode has the same type as the control code that VXP_SP_UpdateKey takes
 * with a validation code, and that call reports its outcome as a bool.
 */
using System;
using System.Runtime.InteropServices;

namespace MiriZa.Controls
{
    public class ProntoLicense
    {
        // bit definitions for Options
        public const uint OPTION_OUTBOUND = 0x00000001;
        /// <summary>
        /// Each OPTION_ value takes its own bit, doubling from 0x1, so flags combine with | and are
        /// tested with &amp;; for example, OPTION_INBOUND | OPTION_EXPERT gives 0x2 | 0x8 = 0xA.
        /// </summary>
        public const uint OPTION_INBOUND = 0x00000002;
        public const uint OPTION_MONITORING = 0x00000004;
        public const uint OPTION_EXPERT = 0x00000008;
        public const uint OPTION_ADVANCED = 0x00000010;
        public const uint OPTION_REMOTE = 0x00000020;
        public const uint OPTION_RFU_07 = 0x00000040;
        public const uint OPTION_RFU_08 = 0x00000080;
        public const uint OPTION_IVR = 0x00000100;
        public const uint OPTION_ACD = 0x00000200;
        public const uint OPTION_BLEND = 0x00000400;
        public const uint OPTION_VOICE_MAIL = 0x00000800;
        public const uint OPTION_PLAYBACK = 0x00001000;
        public const uint OPTION_RECORDING = 0x00002000;
        public const uint OPTION_RFU_15 = 0x00004000;
        public const uint OPTION_RFU_16 = 0x00008000;
        public const uint OPTION_RFU_17 = 0x00010000;
        public const uint OPTION_RFU_18 = 0x00020000;
        public const uint OPTION_RFU_19 = 0x00040000;
        public const uint OPTION_RFU_20 = 0x00080000;
        public const uint OPTION_RFU_21 = 0x00100000;
        public const uint OPTION_RFU_22 = 0x00200000;
        public const uint OPTION_RFU_23 = 0x00400000;
        public const uint OPTION_RFU_24 = 0x00800000;
        public const uint OPTION_RFU_25 = 0x01000000;
        public const uint OPTION_RFU_26 = 0x02000000;
        public const uint OPTION_RFU_27 = 0x04000000;
        public const uint OPTION_RFU_28 = 0x08000000;
        public const uint OPTION_RFU_29 = 0x10000000;
        public const uint OPTION_RFU_30 = 0x20000000;
        public const uint OPTION_RFU_31 = 0x40000000;
        /// <summary>
        /// As bit 31 this flag needs the uint type, since the same pattern in an int would be
        /// negative.
        /// </summary>
        public const uint OPTION_MASTER_KEY = 0x80000000;

        // LicenceVoie
        public const uint LICENCE_STATION = 1;
        /// <summary>
        /// Unlike the options, these are consecutive numbers rather than bits, so each selects one
        /// licence kind per call; OR-ing them yields another kind, as 1 | 2 = 3 is LICENCE_IVR.
        /// </summary>
        public const uint LICENCE_LINE = 2;
        public const uint LICENCE_IVR = 3;
        public const uint LICENCE_ACD = 4;
        public const uint LICENCE_PLAYBACK = 5;
        public const uint LICENCE_RECORDING = 6;

        /// <summary>
        /// Every DllImport below names the library through this constant, so moving or renaming the
        /// DLL needs only this change.
        /// </summary>
        private const string Vxp_SProDllName = "vxp_SProClient.dll";

        /// <summary>
        /// All entry points use the cdecl convention; CharSet.Unicode sets the default for string
        /// parameters that carry no MarshalAs of their own.
        /// </summary>
        [DllImport(Vxp_SProDllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern void VXP_SP_Initialize();

        [DllImport(Vxp_SProDllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern void VXP_SP_Uninitialize();

        [DllImport(Vxp_SProDllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern void VXP_SP_GetControlCode(ref ushort ControlCode);

        /// <summary>
        /// LPStr overrides the Unicode charset, so the name goes out as a null-terminated
        /// single-byte ANSI string, and characters outside the current code page may be replaced.
        /// </summary>
        [DllImport(Vxp_SProDllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern void VXP_SP_SetClientName([MarshalAs(UnmanagedType.LPStr)] string ClientName);

        /// <summary>
        /// A bool is marshaled by default as a 4-byte Win32 BOOL, with any nonzero value meaning
        /// true.
        /// </summary>
        [DllImport(Vxp_SProDllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern void VXP_SP_SetOption(uint Option, bool Value);

        [DllImport(Vxp_SProDllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern void VXP_SP_SetAuthorizedLicence(uint Licence, ushort NbAuthorized);

        [DllImport(Vxp_SProDllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern void VXP_SP_SetExpirationDate(ushort Year, byte Month, byte Day);

        /// <summary>
        /// The return value is marshaled as a 4-byte BOOL, so any nonzero native result reads as
        /// true.
        /// </summary>
        [DllImport(Vxp_SProDllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern bool VXP_SP_UpdateKey(uint ValidationCode, ushort ControlCode);

        [DllImport(Vxp_SProDllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern void VXP_SP_LoadKey();

        /// <summary>
        /// The pointer comes back unconverted, so callers must read the text with Marshal; nothing
        /// in this class frees it.
        /// </summary>
        [DllImport(Vxp_SProDllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern IntPtr VXP_SP_GetClientName();

        [DllImport(Vxp_SProDllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern void VXP_SP_GetOptions(ref uint Options);

        [DllImport(Vxp_SProDllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern void VXP_SP_GetAuthorizedLicence(uint Licence, ref ushort NbAuthorized);

        /// <summary>
        /// Returns the count directly instead of filling a ref argument as the call above does.
        /// </summary>
        [DllImport(Vxp_SProDllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern ushort VXP_SP_GetAuthorizedLicenceNet(uint Licence);

        /// <summary>
        /// The native side writes the three ref arguments, and C# requires the caller to initialize
        /// them before passing them.
        /// </summary>
        [DllImport(Vxp_SProDllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern void VXP_SP_GetExpirationDate(ref ushort Year, ref byte Month, ref byte Day);

        [DllImport(Vxp_SProDllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern void VXP_SP_GetCreationDate(ref ushort Year, ref byte Month, ref byte Day);
    }
}
