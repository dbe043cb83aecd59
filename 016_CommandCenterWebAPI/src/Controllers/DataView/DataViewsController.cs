/*
 * Serves the list of data views for a project route. After the role and project-object
 * authorization attributes pass, it reads ViewId and ViewTitle from each DataView row through a
 * system database client and returns the converted set with status 200.
 */
using System;
using System.Net;
using System.Net.Http;
using Evsano.Framework.Security;
using CommandCenter.WebAPI.Converters.DataViews;
using CommandCenter.API.Definition.DataViews;
using CommandCenter.WebAPI.Filters;
using System.Collections.Generic;
using Torrira.Data;
using Torrira.Data.AppearanceScheme;
using CommandCenter.API.Definition.Projects;
using Torrira.Data.Reporting;
using CommandCenter.API;

namespace CommandCenter.WebAPI.Controllers.DataView
{
	public class DataViewsController : BaseApiController
	{
		/// <summary>
		/// Returns the id and title of the data views.
		/// </summary>
		/// <param name="projectId"></param>
		/// <returns></returns>
		[HttpResponseContentType(typeof(IEnumerable<DataViews>))]
		[AuthorizeSecurityRole(SecurityRole.Client)]
		[AuthorizeObject("projectId", "USE_ACCESSTO_PROJECT_DATA_VIEW")]
		// GET: api/DataViews
		public HttpResponseMessage Get(int projectId)
		{
			var vxdbclient = Torrira.Data.BaseBusinessClass.CreateSystemDbClient();
			string query = "SELECT ViewId, ViewTitle FROM DataView";
			var dataset = vxdbclient.ExecuteQuery(query);
			// DataViewConverter turns the raw dataset into the response objects, and the status is
			// 200 whatever the row count.
			return Request.CreateResponse(HttpStatusCode.OK, DataViewConverter.Convert(dataset));
		}
	}
}
