using DirectoryServer;

namespace Torrira.Agent
{
    public static class ProntoSystemInfoExtensions
    {
        /// <summary>
        /// A Pronto system dials manually when its dialer type (System.DialerType) is "Manual" or "Both".
        /// </summary>
        public static bool isManualDialer(this ProntoSystemInfo info)
        {
            return info.m_szDialerType == "Manual" || info.m_szDialerType == "Both";
        }
    }
}
