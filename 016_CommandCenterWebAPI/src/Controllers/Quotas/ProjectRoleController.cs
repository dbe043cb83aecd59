/*
 * Serves a single quota role of a project over HTTP. Get reads the role row and its assignment
 * rows through the Torrira.Data classes and builds the reply with RoleConverter. Put renames,
 * recategorises and reassigns a role. Delete removes it. Put and Delete both finish by calling
 * APIHelper.NotifyProjectSettings once the write has returned. Every action casts the int
 * projectId to uint for the data layer.
 */
using Evsano.Framework.Security;
using CommandCenter.WebAPI.Converters.Quotas;
using Torrira.Framework.UnifiedSecurity;
using CommandCenter.API.Definition.Quotas;
using CommandCenter.WebAPI.Filters;
using Torrira.Data;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using Role = CommandCenter.API.Definition.Quotas.Role;

namespace CommandCenter.WebAPI.Controllers.Quotas
{
	[ApiExplorerSettings(IgnoreApi=true)]
	public class ProjectRoleController : BaseApiController
	{
		/// <summary>
		/// Name of the DataSet table that receives the role rows.
		/// </summary>
		private const string TableName = "Role";
		private const string RoleAssignmenttableName = "RoleAssignment";
		
		[HttpResponseContentType(typeof(Role))]
		[AuthorizeSecurityRole(SecurityRole.Client)]
		public HttpResponseMessage Get(int projectId, int roleId)
		{
			Torrira.Data.Role roles = new Torrira.Data.Role();
			DataSet ds = new DataSet();
			// Fills ds with the project's role rows that match roleId, in a table named "Role".
			roles.Fill((uint)projectId, ds, TableName, roleId);
			if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
			{
				RoleAssignment roleAssignmentrecord = new RoleAssignment();
				DataSet roleAssignmentData = new DataSet();
				// Assignment rows for the same roleId are loaded only after at least one role row
				// is found. The converter then reads the first table.
				roleAssignmentrecord.FillByRoleId((uint)projectId, roleAssignmentData, RoleAssignmenttableName,roleId);
				// The role is converted only when exactly one row matched. Zero rows or several
				// rows fall through to an empty Role, which is still sent with status 200.
				if (ds.Tables[0].Rows.Count == 1)
					return Request.CreateResponse(HttpStatusCode.OK, RoleConverter.Convert(ds.Tables[0].Rows[0],roleAssignmentData.Tables[0].Rows,projectId));
			}

			return Request.CreateResponse(HttpStatusCode.OK, new Role());
		}

		[AuthorizeSecurityRole(SecurityRole.Client)]
		public HttpResponseMessage Put(int projectId, int roleId, [FromBody] Role role)
		{			
			Torrira.Data.Role roles = new Torrira.Data.Role();
			RoleAssignment roleAssingment = new RoleAssignment();

			// If HasRole reports a name clash for this role id, the request ends with 409 before
			// anything is written.
			if (roles.HasRole((uint)projectId, roleId, role.Name))
				return Request.CreateResponse(HttpStatusCode.Conflict);

			roles.UpdateRole((uint)projectId, roleId, role.Name, role.Category);
			// A null UsersOrGroups is passed on as an empty list rather than as null.
			roleAssingment.UpdateByRoleId((uint)projectId, roleId, role.UsersOrGroups != null ? role.UsersOrGroups.ToList() : new List<int>());
			APIHelper.NotifyProjectSettings(CurrentIdentity.DirectoryServerClient, projectId);

			return Request.CreateResponse(HttpStatusCode.OK);
		}

		[AuthorizeSecurityRole(SecurityRole.Client)]
		public HttpResponseMessage Delete(int projectId, int roleId)
		{
			Torrira.Data.Role roles = new Torrira.Data.Role();

			roles.DeleteRole((uint)projectId, roleId);
			APIHelper.NotifyProjectSettings(CurrentIdentity.DirectoryServerClient, projectId);

			return Request.CreateResponse(HttpStatusCode.OK);
		}
	}
}
