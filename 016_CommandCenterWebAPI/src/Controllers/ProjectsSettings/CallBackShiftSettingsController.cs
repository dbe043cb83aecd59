/*
 * Gets and sets the callback shift time zone of a project, stored as one installation value in the
 * CallBack section. Get loads the stored value and casts it to TimeZoneType. Put saves the posted
 * value under the current user, then refreshes statistics and sends a settings-changed
 * notification.
 */
using CommandCenter.API.Definition.Settings;
using Evsano.Framework.Security;
using CommandCenter.WebAPI.Filters;
using System;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using Torrira.Service;

namespace CommandCenter.WebAPI.Controllers.ProjectsSettings
{
    public class CallBackShiftSettingsController : BaseApiController
    {
        [HttpResponseContentType(typeof(CallBackShiftSettings))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get(int projectId)
        {
            var shiftSettings = new CallBackShiftSettings();
            // The value returned by Installation.Load is cast straight to TimeZoneType, so the
            // stored value must be one the enum accepts as a cast.
            shiftSettings.TimeZone = (TimeZoneType)Installation.Load(InstallationSection.CallBack,
                ConstantValue.InstallationSettings.CALL_BACK_SHIFT_TIMEZONE, projectId);

            return Request.CreateResponse(HttpStatusCode.OK, shiftSettings);
        }

        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Put(int projectId, [FromBody] CallBackShiftSettings settings)
        {
            Installation.Save(InstallationSection.CallBack, ConstantValue.InstallationSettings.CALL_BACK_SHIFT_TIMEZONE, settings.TimeZone, CurrentIdentity.DSUserId, projectId);

            NHSocket.API.APIHelper.RefreshProjectStatistics(projectId);
            NHSocket.API.APIHelper.NotifyProjectSettings(CurrentIdentity.DirectoryServerClient, projectId);
            return Request.CreateResponse(HttpStatusCode.OK);
        }
    }
}
