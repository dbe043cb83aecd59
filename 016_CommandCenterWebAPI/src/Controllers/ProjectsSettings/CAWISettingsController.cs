/*
 * Saves a project's CAWI settings by copying the posted values onto the project's CAWI settings
 * object and saving it once. These cover the session limits, the window option, the browser window
 * settings and the cookie settings. Flags are copied as sent. Sizes, positions, cookie expiration
 * and cookie names or domains are overwritten only when the request supplies a non-null value, so
 * leaving them out keeps the stored ones.
 */
using Evsano.Framework.Security;
using CommandCenter.API.Definition.Settings;
using CommandCenter.WebAPI.Filters;
using DirectoryServer.ProjectManagement;
using CAWISettings = CommandCenter.API.Definition.Settings.CAWISettings;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace CommandCenter.WebAPI.Controllers.ProjectsSettings
{
    /// <summary>
    /// This controller manages retrieval and update of CAWI settings for a project.
    /// </summary>
    public class CAWISettingsController : BaseApiController
    {
        /// <summary>
        /// Save the CAWI settings
        /// </summary>
        /// <param name="projectId"></param>
        /// <param name="settings"></param>
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeObject("projectId", "MODIFY")]
        public HttpResponseMessage Put(int projectId, [FromBody] CAWISettings settings)
        {
            ProjectContainer project = new ProjectContainer(CurrentIdentity.DirectoryServerClient, (uint)projectId);
            if (project == null || project.InterviewerProjectId == 0)
            {
                // A project whose interviewer project ID is 0 gets 404 NOT FOUND before any
                // setting is touched.
                return Request.CreateResponse(HttpStatusCode.NotFound);
            }

            // The browser and cookie settings are changed through these locals and saved together
            // with the common settings by the single save call below.
            var settingsObj = project.CawiProjects.Settings;
            var browserSettings = settingsObj.CawiSettings.BrowserSettings;
            var cookieSettings = settingsObj.CawiSettings.CookieSettings;

            settingsObj.CommonSettings.MinutesBeforeSessionTimeOut = settings.IdleTimeout;
            settingsObj.CommonSettings.MaximumConcurrentConnection = settings.SimultaneousConnections;

            settingsObj.CawiSettings.LaunchInAnotherWindow = settings.LaunchInAnotherWindow;

            // browser
            browserSettings.ShowToolBar = settings.Browser.ShowToolBar;
            browserSettings.ShowDirectoryBar = settings.Browser.ShowDirectoryBar;
            browserSettings.ShowMenuBar = settings.Browser.ShowMenuBar;
            browserSettings.ShowStatusBar = settings.Browser.ShowStatusBar;
            browserSettings.Resizeable = settings.Browser.Resizeable;
            browserSettings.ShowFullScreen = settings.Browser.FullScreen;
            // A null size or position keeps the current one. With Width null and a stored width of
            // 800, the width stays 800.
            browserSettings.Width = settings.Browser.Width ?? browserSettings.Width;
            browserSettings.Height = settings.Browser.Height ?? browserSettings.Height;
            browserSettings.Left = settings.Browser.Left ?? browserSettings.Left;
            browserSettings.Top = settings.Browser.Top ?? browserSettings.Top;

            // cookies
            cookieSettings.CookieSessionAccessControl = (DirectoryServer.ProjectManagement.CAWISettings.InterviewerCookie.CookieSessionAccess)settings.Cookies.AllowSaveAndContinue;
            cookieSettings.CookieImportationEnabled = settings.Cookies.ImportationEnabled;
            cookieSettings.CookieCheckupEnabled = settings.Cookies.CheckupEnabled;
            // As with the browser sizes, a null expiration, cookie name or domain leaves the
            // stored value unchanged.
            cookieSettings.CookieExpiration = settings.Cookies.Expiration ?? cookieSettings.CookieExpiration;
            cookieSettings.CheckupCookieName = settings.Cookies.CheckupName ?? cookieSettings.CheckupCookieName;
            cookieSettings.ImportationCookieName = settings.Cookies.ImportationName ?? cookieSettings.ImportationCookieName;
            cookieSettings.ImportationCookieDomain = settings.Cookies.ImportationDomain ?? cookieSettings.ImportationCookieDomain;

            // Saves the common, window, browser and cookie changes in one call. It runs after all
            // assignments, so any exception above leaves nothing saved.
            project.CawiProjects.SaveProjectModeSettings();

            return Request.CreateResponse(HttpStatusCode.OK);
        }
    }
}
