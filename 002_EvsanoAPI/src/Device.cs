namespace Evsano.API
{
    /// <summary>
    /// The device a respondent answers from: its type, operating system and browser.
    /// </summary>
    [System.Serializable]
    public class Device
    {
        /// <summary>No device known: every part Unknown.</summary>
        public static Device EmptyDevice
        {
            get { return new Device(); }
        }

        /// <summary>The device assumed where detection tells nothing: a desktop.</summary>
        public static Device DefaultDevice
        {
            get { return new Device { Type = DeviceType.Desktop }; }
        }

        public Device()
        {
        }

        public Device(DeviceType type, DeviceOS os, string osVersion, DeviceBrowserType browser, string browserVersion)
        {
            Type = type;
            OS = os;
            OSVersion = osVersion;
            Browser = browser;
            BrowserVersion = browserVersion;
        }

        /// <summary>From the byte codes the session store keeps.</summary>
        public Device(byte type, byte os, string osVersion, byte browser, string browserVersion)
            : this((DeviceType)type, (DeviceOS)os, osVersion, (DeviceBrowserType)browser, browserVersion)
        {
        }

        public DeviceType Type { get; set; }

        public DeviceOS OS { get; set; }

        public string OSVersion { get; set; }

        public DeviceBrowserType Browser { get; set; }

        public string BrowserVersion { get; set; }

        public bool IsMobile
        {
            get { return Type == DeviceType.Smartphone || Type == DeviceType.Tablet; }
        }

        public bool IsSmartPhone
        {
            get { return Type == DeviceType.Smartphone; }
        }

        public bool IsTablet
        {
            get { return Type == DeviceType.Tablet; }
        }
    }
}
