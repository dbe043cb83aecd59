/*
 * Reads and writes a project's callback rule settings. Get hands off to a shared helper keyed by
 * project and current user. Put turns the settings into a DataSet table named by tableName and
 * saves it through CallBackRule. It then refreshes the project's statistics and sends a
 * settings-changed notification.
 */
using CommandCenter.API.Definition.Settings;
using Evsano.Framework.Security;
using CommandCenter.WebAPI.Converters;
using CommandCenter.WebAPI.Filters;
using Torrira.Data;
using System;
using System.Data;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using Torrira.Service;

namespace CommandCenter.WebAPI.Controllers.ProjectsSettings
{
    public class CallBackRuleSettingsController : BaseApiController
    {
        /// <summary>
        /// Used both as the table name the converter builds and as the table the rule handler
        /// updates, so the two always agree.
        /// </summary>
        private const string tableName = "CallBackRuleSetting";

        [HttpResponseContentType(typeof(CallBackRuleSettings))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get(int projectId)
        {
            var callbackRuleSettings = API.CallBackHelper.GetCallBackRuleSettings(projectId, CurrentIdentity.DSUserId);
            return Request.CreateResponse(HttpStatusCode.OK, callbackRuleSettings);
        }

        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Put(int projectId, [FromBody] CallBackRuleSettings settings)
        {
            var settingsHandler = new CallBackRule();
            DataSet ds = InstallationConverter.Convert(settings, tableName);
            settingsHandler.UpdateRulesSettings((uint)projectId, CurrentIdentity.DSUserId, ds, tableName);
            
            // Runs only after the update returns, so if UpdateRulesSettings throws, no refresh or
            // notification is sent.
            NHSocket.API.APIHelper.RefreshProjectStatistics(projectId);
            NHSocket.API.APIHelper.NotifyProjectSettings(CurrentIdentity.DirectoryServerClient, projectId);
            return Request.CreateResponse(HttpStatusCode.OK);
        }
    }
}
