using Torrira.Data.Reporting;
using System.Security.Principal;
using System.Web;
using Torrira.Reporting.ConfigurationSettings;
using Torrira.Data;
using Torrira.Reporting.App_ConfigurationValidation;
using Torrira.Service.Configuration;
using Torrira.Service.DirectoryServer;
using Torrira.Service.Reporting;
using Torrira.Service.Framework;
using Torrira.Common.Exceptions.Common;
using Torrira.Resources.Business;
using Torrira.Common.AuthorizationHelper;
using System.Web.UI;
using Torrira.Data.Reporting.SessionState;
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
