/*
 * Keeps one shared instance for the whole process, holding the session information provider.
 * SessionInformation stays null until Initialize is called on that instance.
 */
using System.Xml.Serialization;
using System.Web;
using Torrira.Reporting.ReportRenderer;

namespace Torrira.Reporting
{
    public class ReportBuilders
    {
        private static object managerLock = new object();
        private static ReportBuilders manager = null;

        public static ReportBuilders Manager
        {
            get
            {
                // The lock keeps concurrent first calls from creating two instances.
                lock (managerLock)
                {
                    if (manager == null)
                        manager = new ReportBuilders();

                    return manager;
                }
            }
        }

        private Torrira.Data.Reporting.ISessionInformationProvider sessionInformation;

        public Torrira.Data.Reporting.ISessionInformationProvider SessionInformation
        {
            get { return sessionInformation; }
        }

        /// <summary>
        /// Each call replaces the provider for every user of the shared instance.
        /// </summary>
        public void Initialize(Torrira.Data.Reporting.ISessionInformationProvider _sessionInformation)
        {
            sessionInformation = _sessionInformation;
        }
    }
}
