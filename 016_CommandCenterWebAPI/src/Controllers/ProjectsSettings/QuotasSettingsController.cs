/*
 * Saves a project's quota settings and keeps its stratum quotas in line with the global quota. The
 * global quota row is updated first, and the posted settings are merged into the loaded settings
 * table. If the global quota changed, each stratum's quota and percentage are recalculated. The
 * global quotas, settings and strata are then written back, several item page fields are set
 * between StartModification and StopModification, and project statistics are refreshed.
 */
using Evsano.Framework.Security;
using CommandCenter.API.Definition.Quotas;
using DirectoryServer;
using CommandCenter.API.Enums;
using CommandCenter.WebAPI.Converters;
using CommandCenter.WebAPI.Filters;
using Torrira.Data;
using System;
using System.Data;
using System.Net;
using System.Net.Http;
using System.Security.Claims;
using System.Web;
using System.Web.Http;
using CommandCenter.API;
using Torrira.Common.Sql;
using Torrira.Service;

namespace CommandCenter.WebAPI.Controllers.ProjectsSettings
{
    public class QuotasSettingsController : BaseApiController
    {
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeObject("projectId" , "USE_QUOTA_DEF")]
        public HttpResponseMessage Put(int projectId, [FromBody] QuotasSettings quotasSettings)
        {
            // A project with no interviewer project id is answered with 404 before anything is
            // loaded or written.
            if (CurrentIdentity.DirectoryServerClient.GetInterviewerProjectId((uint)projectId) == 0)
                return Request.CreateResponse(HttpStatusCode.NotFound);

            var qDef = new QuotasDefinition();
            DataSet ds = new DataSet();
            qDef.FillGlobalQuotas((uint)projectId, ds, "GlobalQuotas");
            // If the project has no global quota row, modified stays false and the strata are not
            // recalculated.
            var globalQuotasRow = ds.GetFirstRow();
            var modified = false;
            if (globalQuotasRow != null)
            {
                modified = (globalQuotasRow["QtQuota"] != quotasSettings.GlobalQuotas.ToString());
                globalQuotasRow.BeginEdit();
                globalQuotasRow["QtQuota"] = quotasSettings.GlobalQuotas.ToString();
                globalQuotasRow.EndEdit();
            }

            qDef.FillQuotasSettings((uint)projectId, ds, "QuotasSettings");
            // Merge lays the converted settings over the rows just filled. One DataSet then
            // carries the GlobalQuotas, QuotasSettings and Stratum tables into each update call
            // below.
            ds.Merge(InstallationConverter.Convert<QuotasSettings>(quotasSettings, "QuotasSettings"));

            if (modified)
            {
                qDef.FillStratum((uint)projectId, ds, "Stratum");
                foreach (DataRow stRow in ds.Tables["Stratum"].Rows)
                {
                    // In percentage mode, the absolute quota is first derived from the stored
                    // percentage: 25 percent of a global quota of 400 gives 100.
                    if (quotasSettings.IsPercentage)
                        stRow["QtQuota"] = Math.Round(((double)stRow["QtQuotaPercentage"] / 100) * quotasSettings.GlobalQuotas, 2);

                    // The percentage is then recomputed from the absolute quota, so 30 of 400
                    // gives 7.5. A global quota of 0 or less sets every percentage to 0 instead of
                    // dividing by it.
                    if (quotasSettings.GlobalQuotas > 0)
                        stRow["QtQuotaPercentage"] = Math.Round(((double)stRow["QtQuota"] / quotasSettings.GlobalQuotas) * 100, 2);
                    else
                        stRow["QtQuotaPercentage"] = 0;
                }
                qDef.UpdateStratum((uint)projectId, CurrentIdentity.DSUserId, ds, "Stratum", false);
            }

            qDef.UpdateGlobalQuotas((uint)projectId, ds , "GlobalQuotas");
            qDef.UpdateQuotasSettings((uint)projectId, CurrentIdentity.DSUserId, ds, "QuotasSettings");

            // The page-field writes below sit between StartModification and StopModification on
            // the same project.
            CurrentIdentity.DirectoryServerClient.StartModification((uint)projectId);

            // Stamped in local server time as year/month/day hour:minute.
            CurrentIdentity.DirectoryServerClient.SetStringItemPageField((uint)projectId, (uint)CurrentIdentity.DirectoryServerClient.ClientFamilyId,
                "ProjectSettingsModified", DateTime.Now.ToString("yyyy/MM/dd HH:mm"));

            // NONE leaves the stored assignment mode as it was. ROLE writes "ROLE", and any other
            // value writes "GROUP".
            if(quotasSettings.SampleAssignmentMode != SampleAssignmentModeType.NONE)
                CurrentIdentity.DirectoryServerClient.SetStringItemPageField((uint)projectId, (uint)CurrentIdentity.DirectoryServerClient.ClientFamilyId,
                "SAMPLEASSIGNMENTMODE", quotasSettings.SampleAssignmentMode == SampleAssignmentModeType.ROLE ? "ROLE" : "GROUP");

            // Written on every call, as the string "TRUE" or "FALSE".
            CurrentIdentity.DirectoryServerClient.SetStringItemPageField((uint)projectId, (uint)CurrentIdentity.DirectoryServerClient.ClientFamilyId,
                "EnforceStrataStateInInterview",
                quotasSettings.EnforceStrataStateInInterview ? "TRUE" : "FALSE");

            CurrentIdentity.DirectoryServerClient.StopModification((uint)projectId);
            // Statistics are refreshed only after StopModification has closed the page-field
            // changes.
            NHSocket.API.APIHelper.RefreshProjectStatistics(projectId);
            
            return Request.CreateResponse(HttpStatusCode.OK);
        }
    }
}
