/*
 * Imports a quota definition file into a project. Put turns the posted file text into an in-memory
 * byte stream and runs ImportQuotaDefinitionThread through ExecuteImport. The import receives the
 * project container, the caller's identity, language and session, and the import options. Put then
 * starts a threaded quota calculation for the project's questionnaire, sets the recalculation flag
 * to false and returns the import summary with status 200.
 */
using Evsano.Framework.Security;
using Evsano.UI.Common.Logging;
using CommandCenter.API.Definition.Quotas;
using CommandCenter.WebAPI.Converters;
using CommandCenter.WebAPI.Filters;
using CommandCenter.WebAPI.Properties;
using Torrira.Business.Quotas;
using Torrira.Data;
using Torrira.Service;
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web;
using System.Web.Hosting;
using System.Web.Http;
using System.Web.Http.Description;
using System.Web.UI.WebControls;
using DirectoryServer.ProjectManagement;
using Torrira.Data.BusinessProcess;
using Torrira.EventProcessing.Consts;

namespace CommandCenter.WebAPI.Controllers.Quotas
{
	[ApiExplorerSettings(IgnoreApi = true)]
	public class ProjectStratasImportController : BaseApiController
	{
		[AuthorizeSecurityRole(SecurityRole.Client)]
		[AuthorizeObject("projectId", "USE_QUOTA_DEF")]
		public HttpResponseMessage Put(int projectId, [FromBody] ImportStratumParams importStratumParams)
		{
			Torrira.Resources.ResourceManager.ResourceManager rm = InternationalService.Instance.RessourceManagerInstance;
			ProjectContainer TargetProject = new ProjectContainer(CurrentIdentity.DirectoryServerClient, (uint)projectId);

			// The text is encoded with Encoding.Default, which on .NET Framework is the system's
			// current ANSI code page. The resulting stream and its length are both handed to the
			// import.
			MemoryStream stream = new MemoryStream(Encoding.Default.GetBytes(importStratumParams.FileContent));
			// Receives the session of the current request through HttpContext.Current, the sample
			// assignment mode with surrounding whitespace trimmed, and the GlobalQuotas and
			// EnableTrackingByPeriod options from the body.
			ImportQuotaDefinitionThread thread = new ImportQuotaDefinitionThread(stream.Length, stream, projectId, CurrentIdentity.DSUserId, rm, TargetProject, CurrentIdentity.Language, System.Web.HttpContext.Current.Session, CurrentIdentity.Name, importStratumParams.FileName, TargetProject.SampleAssignmentMode.Trim(), importStratumParams.GlobalQuotas,importStratumParams.EnableTrackingByPeriod);
			thread.ExecuteImport();

			QuotasCalculator.ThreadedCalculateQuotas(CurrentIdentity.DSUserId, projectId, QuestionnaireManager.GetQuestionnaireForProject(projectId));
			// The flag is set to false as soon as ThreadedCalculateQuotas returns. The summary is
			// read from the import object after these calls.
			BrowseHelper.SetQuotasRecalculationFlag(projectId, false, CurrentIdentity.DirectoryServerClient);

			return Request.CreateResponse(HttpStatusCode.OK, thread.Summary);
		}
	}
}
