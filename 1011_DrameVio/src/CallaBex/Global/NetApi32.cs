/*
 * Declares the Netapi32.dll calls for listing the servers on the network and for releasing the
 * buffer that listing allocates. A buffer returned by NetServerEnum is freed with NetApiBufferFree
 * or its second name, NetBufferFree.
 */
using System;
using System.Runtime.InteropServices;

namespace CoreVOXOPS
{
    /// <summary>The Windows network management calls (Netapi32.dll) that ServiceConfigGlobal makes.</summary>
    public static class NetApi32
    {
        /// <summary>
        /// A flags enum, so server types can be combined with | in the servertype filter;
        /// SV_TYPE_ALL sets every bit.
        /// </summary>
        [Flags]
        public enum SV_101_TYPES : uint
        {
            SV_TYPE_WORKSTATION = 0x00000001,
            SV_TYPE_SERVER = 0x00000002,
            SV_TYPE_DOMAIN_ENUM = 0x80000000,
            SV_TYPE_ALL = 0xFFFFFFFF
        }

        /// <summary>
        /// CharSet.Unicode marshals the name strings as UTF-16. The results come back in bufptr,
        /// which the caller must release.
        /// </summary>
        [DllImport("Netapi32.dll", CharSet = CharSet.Unicode)]
        public static extern int NetServerEnum(string servername, uint level, out IntPtr bufptr, uint prefmaxlen,
            ref int entriesread, ref int totalentries, SV_101_TYPES servertype, string domain, IntPtr resume_handle);

        [DllImport("Netapi32.dll")]
        public static extern int NetApiBufferFree(IntPtr Buffer);

        /// <summary>The same release of a buffer the API allocated.</summary>
        [DllImport("Netapi32.dll", EntryPoint = "NetApiBufferFree")]
        public static extern int NetBufferFree(IntPtr Buffer);
    }
}
