using Evsano.Framework.Security;
using CommandCenter.API.Definition.DataViews;
using CommandCenter.API.Definition.Projects;
using CommandCenter.API.Definition.Users;
using CommandCenter.WebAPI.Filters;
using System;
using System.Collections.Generic;
using System.Data;
using System.Net;
using System.Net.Http;
using Torrira.Common.DataAccessLayer;
using Torrira.Common.Logging;
using Torrira.Data;
using Torrira.Data.AppearanceScheme;
using Torrira.Data.ReportGenerator;

namespace CommandCenter.WebAPI.Controllers.DataView
{
	/// <summary>
	/// Renders one data view of a project. Access needs the client role and the project data view
	/// right on projectId.
	/// </summary>
	public class DataViewController : BaseApiController
	{
		/// <summary>
		/// Retrieves a specific data view based on the provided projectId and viewId.
		/// </summary>
		/// <param name="projectId">The ID of the project.</param>
		/// <param name="viewId">The ID of the data view.</param>
		/// <returns>An HTTP response message containing the requested data view.</returns>
		[HttpResponseContentType(typeof(IEnumerable<CommandCenter.API.Definition.DataViews.DataView>))]
		[AuthorizeSecurityRole(SecurityRole.Client)]
		[AuthorizeObject("projectId", "USE_ACCESSTO_PROJECT_DATA_VIEW")]
		public HttpResponseMessage Get(int projectId, int viewId, bool exportToExcel = false)
		{
			// The caller's time zone, user, directory client and context are passed so the
			// renderer can apply them to the output. With exportToExcel set, the renderer is asked
			// for the Excel form of the view.
			return Request.CreateResponse(HttpStatusCode.OK, DataViewHelper.ExecuteRenderer(projectId, viewId, CurrentIdentity.TimeZone, CurrentIdentity.DSUserId, exportToExcel, CurrentIdentity.DirectoryServerClient, CurrentIdentity.DSContextId));
		}
	}
}
