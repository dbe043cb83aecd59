using Evsano.API.Enums;
using System.Web;

namespace Evsano.API
{
    /// <summary>
    /// Only the host names listed here map to a region.
    /// </summary>
    public class PlatformsHelper
    {
        /// <summary>
        /// Determines the host Enum from the host name
        /// </summary>
        /// <param name="host">The request, or server, host string</param>
        /// <returns>A Host enum value - returns <see cref="Host.Unknown"/> when the host is unexpected (ex: IP address request)</returns>
        public static Host GetPlatformFromHost(string host)
        {
            // Matching is exact and case-sensitive, so any other casing, port suffix or IP address
            // yields Host.Unknown.
            switch (host)
            {
                case "na1.survey-host.example": return Host.NorthAmerica;
                case "na2.survey-host.example": return Host.NorthAmerica2;
                case "localhost": return Host.Local;
                case "dev-server-001.example": return Host.Internal;

                default: return Host.Unknown;
            }
        }
    }
}
