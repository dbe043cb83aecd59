/*
 * Serves a project's quota strata over HTTP: it lists them with progress figures, deletes chosen
 * strata, or clears them all. Each action first maps the project id to an interviewer survey id
 * through the directory server and answers 404 when that id is 0. Reads fill DataSets from
 * QuotasDefinition, may add smoothed weights, convert the rows to Stratum objects and then page,
 * sort and filter them. Deletions go through QuotasDefinition, then call QuotasCalculator and
 * APIHelper.NotifyProjectSettings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using CommandCenter.API.Definition.Quotas;
using CommandCenter.API.Enums;
using CommandCenter.WebAPI.Converters;
using CommandCenter.WebAPI.Filters;
using DirectoryServer;
using Torrira.Business.BusinessProcess;
using Torrira.Common.Collections;
using Torrira.Data;
using Torrira.Data.BusinessProcess;
using Torrira.Service;

namespace CommandCenter.WebAPI.Controllers.Quotas
{
    public class ProjectStratasController : BaseApiController
    {
        [HttpResponseContentType(typeof(IEnumerable<Stratum>))]
        [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
        [AuthorizeObject("projectId", "READ"), AuthorizeObject("projectId", "USE_QUOTA_DEF")]
        public HttpResponseMessage Get(int projectId, QuotaStatus status = (QuotaStatus)(-1), int? offset = null, int? limit = null,
            string sort = null, string search = null, string filter = null)
        {
            // Starts empty, so a survey without exportable strata still returns an empty page
            // rather than an error.
            var strata = new List<Stratum>();

            // Strata are read by this survey id, while the global quotas and settings below are
            // read by the project id itself.
            uint surveyId = CurrentIdentity.DirectoryServerClient.GetInterviewerProjectId(projectId);
            if (surveyId == 0)
            {
                return Request.CreateResponse(HttpStatusCode.NotFound);
            }

            var quota = new QuotasDefinition();

            var dsStrata = new DataSet();
            quota.FillExportableStratum(surveyId, dsStrata, "Stratum");
            // When FillExportableStratum adds no table, no conversion runs and strata stays empty.
            if (dsStrata.Tables.Count > 0)
            {
                var dsGlobal = new DataSet();
                quota.FillGlobalQuotas((uint)projectId, dsGlobal, "GlobalQuotas");
                var drGlobal = dsGlobal.GetFirstRow();
                if (drGlobal != null)
                {
                    drGlobal.SafeRead<double>("QtQuota");
                }

                var dsSettings = new DataSet();
                quota.FillQuotasSettings((uint)projectId, dsSettings, "QuotasSettings");
                var settings = dsSettings.Convert<QuotasSettings>();
                // Smoothing runs only when the settings converted and their Smooth flag is set.
                // The column is added first if the stratum table lacks it, because SmoothWeights
                // is given that column name.
                if (settings != null && settings.Smooth)
                {
                    if (!dsStrata.Tables[0].Columns.Contains("QtSmoothedWeight"))
                    {
                        dsStrata.Tables[0].Columns.Add("QtSmoothedWeight", typeof(double));
                    }

                    QuotasDefinition.SmoothWeights(dsStrata.Tables[0], "QtSmoothedWeight");
                }

                strata = StrataConverter.Convert(dsStrata.Tables[0]).ToList();
                strata.ForEach(x =>
                {
                    // The percentage is 0 when either count is 0, which also avoids dividing by a
                    // zero quota. For example, Frequence 30 and Quota 120 give 25.
                    x.CompletedPercentage = x.Frequence == 0 || x.Quota == 0 ? 0 : ((double)x.Frequence / x.Quota) * 100;
                    x.ToDo = x.Quota - x.Frequence > 0 ? x.Quota - x.Frequence : 0;
                    // Rounds to two decimals and keeps null when there is no smoothed weight.
                    x.SmoothWeight = x.SmoothWeight is null ? (double?)null : Math.Round(x.SmoothWeight.Value, 2);
                });
            }

            // The default status of -1 means no status filter; any other value keeps only the
            // strata whose Status equals it.
            if (status != (QuotaStatus)(-1))
            {
                strata = strata.Where(x => x.Status == status).ToList();
            }

            // Paging, sorting, search and filter are applied after the status filter, using the
            // caller's language.
            return Request.CreateResponse(strata.GetDataTableResult(CurrentIdentity.Language, offset, limit, sort, search, filter, true));
        }

        [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
        [AuthorizeObject("projectId", "USE_QUOTA_DEF")]
        public HttpResponseMessage Patch(int projectId, [FromBody] StrataChanges changes)
        {
            uint surveyId = CurrentIdentity.DirectoryServerClient.GetInterviewerProjectId(projectId);
            if (surveyId == 0)
            {
                return Request.CreateResponse(HttpStatusCode.NotFound);
            }

            // Only the Delete action does any work; any other action still answers 200 with
            // nothing changed.
            if (changes.Action == PatchActions.Delete)
            {
                var def = new QuotasDefinition();
                // Each id is deleted on its own, then the remaining strata are reindexed once.
                foreach (var id in changes.Ids)
                {
                    def.DeleteStratum((int)surveyId, CurrentIdentity.DSUserId, id);
                }
                def.ReindexStrata((int)surveyId, CurrentIdentity.DSUserId);

                // The questionnaire linked to the survey is needed to regenerate the quota
                // calculation stored procedures after the strata change.
                int questionnaireId = Torrira.Data.QuestionnaireManager.GetQuestionnaireForProject((int)surveyId);

                QuotasCalculator.GenerateQuotasCalculationStoredProcedures(CurrentIdentity.DSUserId, projectId, questionnaireId);

                QuotasCalculator.ReindexQuotas(CurrentIdentity.DSUserId, projectId, "##Global_Delete##");

                APIHelper.NotifyProjectSettings(CurrentIdentity.DirectoryServerClient, projectId);
            }

            return Request.CreateResponse(HttpStatusCode.OK);
        }

        [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
        [AuthorizeObject("projectId", "USE_QUOTA_DEF")]
        public HttpResponseMessage Delete(int projectId)
        {
            uint surveyId = CurrentIdentity.DirectoryServerClient.GetInterviewerProjectId(projectId);
            if (surveyId == 0)
            {
                return Request.CreateResponse(HttpStatusCode.NotFound);
            }

            var def = new QuotasDefinition();
            // Removes every stratum of the survey, notifies settings, then reindexes quotas and
            // recomputes counters. Unlike Patch, it does not regenerate the stored procedures.
            def.DeleteAllStratum((int)surveyId, CurrentIdentity.DSUserId);
            APIHelper.NotifyProjectSettings(CurrentIdentity.DirectoryServerClient, projectId);

            QuotasCalculator.ReindexQuotas(CurrentIdentity.DSUserId, projectId, "##Global_DeleteAll##");
            QuotasCalculator.RecomputeCounters(CurrentIdentity.DSUserId, projectId, true);

            return Request.CreateResponse(HttpStatusCode.OK);
        }
    }
}
