/*
 * Holds a static ValidateSetup entry point that takes a client service configuration string, plus
 * two private static helpers; every method body here is empty, so calling ValidateSetup has no
 * effect.
 */
using Torrira.Data.Reporting;
using System.Security.Principal;
using System.Web;
using Torrira.Data;
using static Torrira.Service.Configuration;
using System.Web.UI;
using System.Web.Util;
using Torrira.Business.DataContracts;

namespace Torrira.Reporting
{
    public class AppLaunch
    {
        public AppLaunch()
        {
        }

        public static void ValidateSetup(string _clientServiceConfig)
        {
        }

        private static void UploadRDLs()
        {
        }
        private static void SetReportingServicesUrl(string _clientServiceConfig)
        {
        }
    }
}
