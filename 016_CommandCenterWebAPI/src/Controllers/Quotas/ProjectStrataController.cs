/*
 * Deletes one stratum of a project. Put answers 404 when there is no interviewer project.
 * Otherwise the stratum is removed and the strata are reindexed under the interviewer project id.
 * Settings are then notified, and the quotas are reindexed and counters recomputed under the
 * original projectId.
 */
using Evsano.Framework.Security;
using CommandCenter.WebAPI.Filters;
using Torrira.Data;
using Torrira.Service;
using System.Web.Http;
using System.Net;
using System.Net.Http;
using Torrira.Data.BusinessProcess;

namespace CommandCenter.WebAPI.Controllers.Quotas
{
	public class ProjectStrataController : BaseApiController
	{
		[AuthorizeSecurityRole(SecurityRole.Client)]
		[AuthorizeObject("projectId", "USE_QUOTA_DEF")]
		public HttpResponseMessage Delete(int projectId, int quotaId)
		{
			uint surveyorProjectId = CurrentIdentity.DirectoryServerClient.GetInterviewerProjectId(projectId);

			if (surveyorProjectId == 0) return Request.CreateResponse(HttpStatusCode.NotFound);

			QuotasDefinition quota = new QuotasDefinition();

			// Both calls take the interviewer project id cast back to int, and ReindexStrata runs
			// after the delete.
			quota.DeleteStratum((int)surveyorProjectId, CurrentIdentity.DSUserId, quotaId);
			quota.ReindexStrata((int)surveyorProjectId, CurrentIdentity.DSUserId);

			APIHelper.NotifyProjectSettings(CurrentIdentity.DirectoryServerClient, projectId);
			
			// For quotaId 7 the text is "##Global_Delete## 7". Counters are recomputed only after
			// this reindex, with false as the last argument.
			QuotasCalculator.ReindexQuotas(CurrentIdentity.DSUserId, projectId, string.Format("##Global_Delete## {0}", quotaId));

			QuotasCalculator.RecomputeCounters(CurrentIdentity.DSUserId, projectId,false);

			return Request.CreateResponse(HttpStatusCode.OK);
		}
	}
}
