/*
 * Builds a SystemSettings object from configuration values and one directory-server query, then
 * returns it.
 */
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using CommandCenter.API.Definition.System;
using CommandCenter.WebAPI.Filters;
using Torrira.Service;
using Evsano.Framework.Security;

namespace CommandCenter.WebAPI.Controllers.Systems
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class SystemSettingsController : BaseApiController
    {
        [HttpResponseContentType(typeof(SystemSettings))]
        [AuthorizeSecurityRole(SecurityRole.Client, SecurityRole.System)]
        public HttpResponseMessage Get()
        {
            SystemSettings Settings = new SystemSettings();
            // "Auto" is the default when DialerType is unset. Auto enables Pronto, Manual enables
            // manual dialing and Both enables both. Any other value, or a different letter case,
            // enables neither.
            string dialerType = ConfigService.Instance.GetString("DialerType", "Auto");
            // Only the number of rows from this query is used: HasTelephonyServers is true when
            // there is at least one.
            var strambula = CurrentIdentity.DirectoryServerClient.GetGroupListItemDescByAdvanced(CurrentIdentity.DirectoryServerClient.GetBaseItemId(1), new uint[] { 7 }, 10003, new uint[0]);

            Settings.CAPIEnabled = ConfigService.Instance.GetBoolean("CAPIEnabled", false);
            Settings.ProntoEnabled = dialerType == "Auto" || dialerType == "Both";
            Settings.ManualEnabled = dialerType == "Manual" || dialerType == "Both";
            Settings.HasTelephonyServers = strambula.RowCount() > 0;
            // The configuration key is the property's own name, so renaming the property changes
            // the key that is read.
            Settings.DisplayLoginMultiContextSelector = ConfigService.Instance.GetBoolean(nameof(CommandCenter.API.Definition.System.SystemSettings.DisplayLoginMultiContextSelector), false);
            Settings.NisFilteringActive = ConfigService.Instance.GetBoolean("NISFilteringActive", false);
            Settings.ReportingUrl = ConfigService.Instance.GetString("ReportingUrl", string.Empty);
            Settings.VICUrl = ConfigService.Instance.GetString("VICUrl", string.Empty);
            Settings.GlobalQuotaTrackingByPeriodEnabled = ConfigService.Instance.GetBoolean("EnableQuotaTrackingByPeriod", false);
            // Unlike the other reads, this one passes no default value.
            Settings.NamingServiceAddress = ConfigService.Instance.GetString("namingAddress");

            return Request.CreateResponse(HttpStatusCode.OK, Settings);
        }
    }
}
