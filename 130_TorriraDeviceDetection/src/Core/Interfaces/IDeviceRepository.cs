using System.Collections.Generic;
using Torrira.DeviceDetection.Core.Model;

namespace Torrira.DeviceDetection.Core.Interfaces
{
    /// <summary>
    /// Reference data of the device detection: known user agents, devices, operating systems and
    /// browsers, from the database (SaaS) or from the data shipped in this assembly.
    /// </summary>
    public interface IDeviceRepository
    {
        IEnumerable<UserAgent> GetUserAgents();
        IEnumerable<Device> GetDevices();
        IEnumerable<Os> GetOperatingSystems();
        IEnumerable<Browser> GetBrowsers();
        void AddUserAgent(UserAgent userAgent, bool detected);
    }
}
