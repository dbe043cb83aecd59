using System.Web;

namespace MelviVio.Web.Controls.Settings
{
    public class MetaDataVariableSettings
    {
        public const string META_USERAGENT = "UserAgentVariableName";
        public const string META_OPERATINGSYSTEM = "OperatingSystemVariableName";
        public const string META_SCREENRESOLUTION = "ScreenResolutionVariableName";
        public const string META_JAVASUPPORT = "JavaSupportVariableName";
        public const string META_BROWSERLANGUAGE = "BrowserLanguageVariableName";
        public const string META_IPADDRESS = "IpAddressVariableName";
        public const string META_REFERER = "RefererVariableName";

        /// <summary>
        /// This returns a new array on every call, so callers can change it without affecting
        /// others. The list is in alphabetical order of the constant names, not their declaration
        /// order.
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
