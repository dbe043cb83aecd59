/*
 * Lists a project's quota roles for a paged, sorted and searchable table. Get fills all role rows.
 * It collects the RoleId of each exportable stratum only when GetInterviewerProjectId returns 0.
 * It hands the rows and the ids to RoleConverter together with projectId. DataTableHelper then
 * applies offset, limit, sort, search and the caller's language.
 */
using Evsano.Framework.Security;
using CommandCenter.WebAPI.Converters;
using CommandCenter.WebAPI.Converters.Quotas;
using Torrira.Framework.UnifiedSecurity;
using CommandCenter.API.Definition.Quotas;
using CommandCenter.WebAPI.Filters;
using Torrira.Data;
using Torrira.Service;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web.Http;
using System.Net.Http;
using System.Web.Http.Description;
using Role = CommandCenter.API.Definition.Quotas.Role;

namespace CommandCenter.WebAPI.Controllers.Quotas
{
	[ApiExplorerSettings(IgnoreApi = true)]
    public class ProjectRolesController : BaseApiController
    {
		private const string TableName = "Role";

		[HttpResponseContentType(typeof(IEnumerable<Role>))]
		[AuthorizeSecurityRole(SecurityRole.Client)]
		public HttpResponseMessage Get(int projectId, int? offset = null, int? limit = null, string sort = null, string search = null)
		{
			Torrira.Data.Role role = new Torrira.Data.Role();
			DataSet ds = new DataSet();
			role.Fill((uint)projectId, ds, TableName);
			// Holds role ids taken from strata, not names, and stays empty unless the branch below
			// runs.
			List<int> roleNames = new List<int>();
			
			var interviewerProjectId = CurrentIdentity.DirectoryServerClient.GetInterviewerProjectId(projectId);
			if (interviewerProjectId == 0)
			{
				QuotasDefinition strataclass = new QuotasDefinition();
				DataSet strataData = new DataSet();
				strataclass.FillExportableStratum(interviewerProjectId, strataData, "Stratum");
				// Converts the "Stratum" table and keeps only each stratum's RoleId, repeats
				// included, in stratum order.
				roleNames = StrataConverter.Convert(strataData.Tables[0]).ToList().Select(s => s.RoleId).ToList();
			}
			
			var roleConverted = RoleConverter.Convert(ds,roleNames,projectId);

			// The helper's result is returned as the response content without an explicit status
			// code.
			return Request.CreateResponse(DataTableHelper.GetDataTableResult(roleConverted, CurrentIdentity.Language, offset, limit, sort, search));
		}
    }
}
