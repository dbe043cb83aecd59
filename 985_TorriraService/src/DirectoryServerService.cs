/*
 * Holds the service name and the shared calling-application name, and resolves the registered
 * IDirectoryService from the service broker by that name.
 */
using System.Windows.Forms;

namespace Torrira.Service
{
    /// <summary>
    /// The Central Service to get CORBA Service clients
    /// </summary>
    public class DirectoryServerService
    {
        public const string ServiceName = "DirectoryServerService";
        /// <summary>
        /// A static value shared by all callers; the system login takes its user name from it,
        /// followed by a dot and the computer name.
        /// </summary>
        private static string callingApplication = "TorriraInternalSystem";
        public static string CallingApplication
        {
            get { return callingApplication; }
            set { callingApplication = value; }
        }

        public static IDirectoryService Instance
        {
            get
            {
                return (IDirectoryService)ServiceBroker.Instance.GetService(ServiceName);
            }
        }
    }
}
