/*
 * Puts one stratum into the HalfOpened state. Put answers 404 when GetInterviewerProjectId returns
 * 0. Otherwise it updates the stratum's state under projectId, notifies project settings and asks
 * QuotasCalculator to reindex the quotas.
 */
using Evsano.Framework.Security;
using CommandCenter.WebAPI.Filters;
using Torrira.Data;
using Torrira.Data.BusinessProcess;
using System.Web.Http;
using System.Net;
using System.Net.Http;

namespace CommandCenter.WebAPI.Controllers.Quotas
{
	public class ProjectStrataHalfOpenController : BaseApiController
	{
		[AuthorizeSecurityRole(SecurityRole.Client)]
		[AuthorizeObject("projectId", "USE_QUOTA_DEF")]
		public HttpResponseMessage Put(int projectId, int quotaId)
		{
			uint surveyorProjectId = CurrentIdentity.DirectoryServerClient.GetInterviewerProjectId(projectId);

			if (surveyorProjectId == 0) return Request.CreateResponse(HttpStatusCode.NotFound);

			QuotasDefinition quota = new QuotasDefinition();

			quota.UpdateStratumStatus(projectId, CurrentIdentity.DSUserId, quotaId, QuotasDefinition.QuotaState.HalfOpened);

			APIHelper.NotifyProjectSettings(CurrentIdentity.DirectoryServerClient, projectId);

			// The marker is followed by the quota id; for quotaId 7 the text is
			// "##Global_HalfOpenStrata## 7".
			QuotasCalculator.ReindexQuotas(CurrentIdentity.DSUserId, projectId, string.Format("##Global_HalfOpenStrata## {0}", quotaId));

			return Request.CreateResponse(HttpStatusCode.OK);
		}
	}
}
