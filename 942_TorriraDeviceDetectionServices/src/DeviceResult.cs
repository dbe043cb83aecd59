using System;
using Evsano.API;
using Torrira.DeviceDetection.Core.Converter;

namespace Torrira.DeviceDetection.Core.Model
{
    /// <summary>
    /// What the detection found for one user agent, in the device, operating system and browser
    /// codes that Evsano stores. The online service replies with the same fields in JSON.
    /// </summary>
    public class DeviceResult
    {
        public DeviceResult()
        {
        }

        public DeviceResult(string userAgent, Os operatingSystem, Device device, Browser browser)
        {
            UserAgent = userAgent;
            OsNameEnum = OperatingSystemConverter.FromString(operatingSystem == null ? null : operatingSystem.Name);
            OsVersion = operatingSystem == null ? null : operatingSystem.Version;
            DeviceType = device == null ? DeviceType.Unknown : (DeviceType)device.Type;
            BrowserNameEnum = OperatingSystemConverter.BrowserFromString(browser == null ? null : browser.Name);
            BrowserVersion = browser == null ? null : browser.Version;
        }

        public string UserAgent { get; set; }
        public DeviceType DeviceType { get; set; }
        public DeviceOS OsNameEnum { get; set; }
        public string OsVersion { get; set; }
        public DeviceBrowserType BrowserNameEnum { get; set; }
        public string BrowserVersion { get; set; }
    }

    /// <summary>Stands for an operating system that no detection expression matched.</summary>
    public class UnknownOs : Os
    {
        public UnknownOs()
        {
            Name = "Unknown";
            Version = "";
            CommonName = "Unknown";
        }
    }

    /// <summary>Stands for a device that no detection expression matched.</summary>
    public class UnknownDevice : Device
    {
        public UnknownDevice()
        {
            Id = "Unknown";
            Type = (int)DeviceType.Unknown;
        }
    }

    /// <summary>Stands for a browser that was not recognised.</summary>
    public class UnknownBrowser : Browser
    {
        public UnknownBrowser()
        {
            Name = "Unknown";
            Version = "";
        }
    }
}

namespace Torrira.DeviceDetection.Core.Converter
{
    /// <summary>
    /// Turns the names of the detection's reference data (dds_os_version_family, browser names)
    /// into Evsano's codes; a name it does not know gives Unknown.
    /// </summary>
    public static class OperatingSystemConverter
    {
        public static DeviceOS FromString(string name)
        {
            switch ((name ?? "").Trim().ToLowerInvariant())
            {
                case "ios":
                    return DeviceOS.IOS;
                case "mac":
                case "macos":
                    return DeviceOS.Mac_OS_X;
            }
            DeviceOS result;
            return Enum.TryParse((name ?? "").Trim().Replace(' ', '_'), true, out result) ? result : DeviceOS.Unknown;
        }

        public static DeviceBrowserType BrowserFromString(string name)
        {
            switch ((name ?? "").Trim().ToLowerInvariant())
            {
                case "internetexplorer":
                    return DeviceBrowserType.IE;
            }
            DeviceBrowserType result;
            return Enum.TryParse((name ?? "").Trim().Replace(' ', '_'), true, out result) ? result : DeviceBrowserType.Unknown;
        }
    }
}
