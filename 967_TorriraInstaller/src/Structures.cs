using System.Windows.Forms;
using Microsoft.Web.Administration;

namespace Torrira.Installer
{
    // various installer statuses i'll use when preparing modules in Manage services window
    public enum InstallationMode
    {
        /// <summary>
        /// Compares the installed version with the package being installed.
        /// </summary>
        NewInstall, UpdateVersion, SameVersion
    }
    // for modules and operation statuses
    public enum InstallationProcessState
    {
        Idle, Processing, Done, Error,
        Skipped, Download
    }
    // for logging system and services statuses
    public enum InstallationHealthState
    {
        Good, Warning, Error, 
        Superseded, NA, Revoked
    }

    public enum Operation
    {
        Install = 0, 
        Configure = 1,
        Uninstall = 2
    }

    public enum ModuleType
    {
        ServiceWindows = 0,
        WebApplication = 1,
        WindowsApplication = 2,
        Framework = 3
    }

    public enum AppPoolState
    {
        Unknow = 0,
        Starting = 1,
        Started = 2,
        Stoping = 3,
        Stopped = 4
    }

    public delegate void UpdateHistoryDelegate(int index, string item);
}
