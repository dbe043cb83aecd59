/*
 * Replaces a project's quota roles and role assignments with copies from the project sourceId. Put
 * first reads the current role rows into dsRole. It then deletes the assignments, calls ResetRoles
 * on "Quota" and deletes the roles. After that, CopyFrom fills dsRole's table and Update writes it
 * back. The assignments are refilled, copied and written in the same way, and project settings are
 * notified last.
 */
using Evsano.Framework.Security;
using CommandCenter.API.Definition.Quotas;
using CommandCenter.WebAPI.Converters.Quotas;
using CommandCenter.WebAPI.Filters;
using Torrira.Data;
using Torrira.Framework.UnifiedSecurity;
using System.Data;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using Role = CommandCenter.API.Definition.Quotas.Role;

namespace CommandCenter.WebAPI.Controllers.Quotas
{
	[ApiExplorerSettings(IgnoreApi = true)]
	public class ProjectRolesCopyController : BaseApiController
	{		
		private const string RoleTableName = "Role";
		private const string RoleAssignmentTableName = "RoleAssignment";

		[HttpResponseContentType(typeof(Role))]
		[AuthorizeSecurityRole(SecurityRole.Client)]
		public HttpResponseMessage Put(int projectId, int sourceId)
		{
			Torrira.Data.Role role = new Torrira.Data.Role();

			DataSet dsRole = new DataSet();
			role.Fill((uint)projectId, dsRole, RoleTableName);

            if (dsRole.Tables.Count > 0)
            {
                // Renames the first table to "Role" so that the later Update, which is given
                // RoleTableName, targets this table in dsRole.
                dsRole.Tables[0].TableName = RoleTableName;
			}

			RoleAssignment roleAssignment = new RoleAssignment();
			// Assignments and quota roles are cleared before the Role rows are deleted.
			roleAssignment.Delete((uint)projectId, RoleAssignmentTableName);

			QuotasDefinition quotasDefinition = new QuotasDefinition();
			quotasDefinition.ResetRoles((uint)projectId, "Quota");

			role.Delete((uint)projectId, RoleTableName);

			// dsRole still holds the rows read before the deletion. CopyFrom receives that table
			// with the source id and the caller's user id, and Update then stores it under
			// projectId.
			role.CopyFrom((uint)sourceId, CurrentIdentity.DSUserId, dsRole.Tables[0]);
			role.Update((uint)projectId, dsRole, RoleTableName);

			DataSet dsRoleAssignment = new DataSet();
			roleAssignment.Fill((uint)projectId, dsRoleAssignment, RoleAssignmentTableName);
			// This CopyFrom takes sourceId and projectId as plain ints, unlike the role copy,
			// which takes a uint.
			roleAssignment.CopyFrom(sourceId, projectId, dsRoleAssignment.Tables[0]);
			roleAssignment.Update((uint)projectId, dsRoleAssignment, RoleAssignmentTableName);

			APIHelper.NotifyProjectSettings(CurrentIdentity.DirectoryServerClient, projectId);
			return Request.CreateResponse(HttpStatusCode.OK);
		}
	}
}
