/*
 * Holds the string keys that name the metadata-variable settings, such as user agent, operating
 * system, screen resolution, Java support, browser language, IP address and referer. Each key is
 * available under a META_ constant and under an alias spelled like the key itself. AllSettings
 * builds a new array of six of the keys each time it is read.
 */
using System.Web;

namespace MelviVio.Web.Controls.Settings
{
    public class MetaDataVariableSettings
    {
        /// <summary>
        /// The values are the setting names themselves, so each constant can be used directly as a
        /// lookup key.
        /// </summary>
        public const string META_USERAGENT = "UserAgentVariableName";
        public const string META_OPERATINGSYSTEM = "OperatingSystemVariableName";
        public const string META_SCREENRESOLUTION = "ScreenResolutionVariableName";
        public const string META_JAVASUPPORT = "JavaSupportVariableName";
        public const string META_BROWSERLANGUAGE = "BrowserLanguageVariableName";
        public const string META_IPADDRESS = "IpAddressVariableName";
        public const string META_REFERER = "RefererVariableName";

        // The same keys under the names of the settings themselves.
        public const string UserAgentVariableName = META_USERAGENT;
        public const string OperatingSystemVariableName = META_OPERATINGSYSTEM;
        public const string ScreenResolutionVariableName = META_SCREENRESOLUTION;
        public const string JavaSupportVariableName = META_JAVASUPPORT;
        public const string BrowserLanguageVariableName = META_BROWSERLANGUAGE;
        public const string IpAddressVariableName = META_IPADDRESS;
        public const string RefererVariableName = META_REFERER;

        /// <summary>
        /// The array is rebuilt on every read, so a caller that changes it does not affect other
        /// callers; the screen resolution key is not among the six.
        /// </summary>
        public static string[] AllSettings
        {
            get
            {
                return 
                    new string[] 
                    { 
                        META_BROWSERLANGUAGE,
                        META_IPADDRESS,
                        META_JAVASUPPORT,
                        META_OPERATINGSYSTEM,
                        META_REFERER,
                        META_USERAGENT
                     };
            }
        }
    }
}
