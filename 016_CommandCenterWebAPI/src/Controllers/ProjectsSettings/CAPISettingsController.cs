/*
 * Saves a project's CAPI settings in three separate writes. Each interviewer appointment column
 * mapping is stored for the project and the current user, the messaging contacts are set from the
 * posted list, and the quota enforcement rule is saved as an installation setting. The request
 * returns 200 OK once the writes are done, and no step checks a result.
 */
using Evsano.Framework.Security;
using CommandCenter.API.Definition.Settings;
using CommandCenter.WebAPI.Converters;
using CommandCenter.WebAPI.Filters;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Torrira.CommandCenter.Data;
using Torrira.Data;

namespace CommandCenter.WebAPI.Controllers.ProjectsSettings
{
    /// <summary>
    /// This controller manages retrieval and update of CAPI settings for a project.
    /// </summary>
    public class CAPISettingsController : BaseApiController
    {
        /// <summary>
        /// Save the CAPI settings
        /// </summary>
        /// <param name="projectId"></param>
        /// <param name="settings"></param>
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeObject("projectId", "MODIFY")]
        public HttpResponseMessage Put(int projectId, [FromBody] CAPISettings settings)
        {
            // save column mappings
            if (settings.InterviewerAppointmentColumns != null)
            {
                foreach (InterviewerAppointment appointmentColumn in settings.InterviewerAppointmentColumns)
                {
                    // Custom columns keep their name as sent, with null stored as an empty string.
                    // Standard columns have underscores turned into spaces, so "Start_Time" is
                    // stored as "Start Time".
                    string column = appointmentColumn.Custom ? appointmentColumn.Column ?? string.Empty : appointmentColumn.Column.Replace("_", " ");
                    ((Torrira.Data.ProjectData)Torrira.CommandCenter.Data.DataManager.ProjectData).SaveGUIFieldToVariableMapping(projectId, appointmentColumn.Id, CurrentIdentity.DSUserId, column, appointmentColumn.Variable ?? string.Empty, appointmentColumn.Visible, appointmentColumn.Custom);
                }
            }

            // Save selected messaging contacts
            var contactMappings = settings.MessagingContactsIds != null ? settings.MessagingContactsIds.ToList() : new List<int>();
            // This call runs on every request. When no contact IDs are posted, it gets an empty
            // list instead of being skipped.
            Torrira.Data.DataManager.MailData.SetMessagingContacts(projectId, contactMappings);

            // The stored value is the prefix "Quota_EnforcementRules_" followed by the rule's
            // string form, so a rule that formats as X is saved as "Quota_EnforcementRules_X".
            Torrira.Business.Project.Installation.Save(
                InstallationSection.QUOTAS,
                "QUOTAS ENFORCEMENT RULE",
                $"Quota_EnforcementRules_{settings.QuotasEnforcementRule}",
                CurrentIdentity.DSUserId, projectId);


            return Request.CreateResponse(HttpStatusCode.OK);
        }
    }
}
