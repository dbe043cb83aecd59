/*
 * Reads, saves and deletes appearance schemes scoped to the caller's directory context and user,
 * through SchemeHelper and the SchemeManager singleton. Get can return an unsaved default for id
 * 0. Post and Put fill the incoming scheme with ApplySchemeData before adding it. Put and Delete
 * change an existing scheme only when its CanModify flag allows.
 */
using Evsano.Framework.Security;
using CommandCenter.WebAPI.Converters.Projects;
using CommandCenter.API.Definition.Schemes;
using CommandCenter.API.Definition.Users;
using CommandCenter.WebAPI.Filters;
using DirectoryServer;
using NLog;
using System;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using System.Web.Http.Description;
using Torrira.Common.Logging;
using Torrira.Data;
using Torrira.Data.AppearanceScheme;

namespace CommandCenter.WebAPI.Controllers.Schemes
{
	/// <summary>
	/// Provides endpoints to create,delete, get and update scheme.
	/// </summary>
	[ApiExplorerSettings(IgnoreApi = true)]
	public class SchemeController : BaseApiController
	{
		/// <summary>
		/// Returns scheme for the given schemeId
		/// </summary>
		/// <returns></returns>
		[HttpResponseContentType(typeof(Scheme))]
		[AuthorizeSecurityRole(SecurityRole.Client)]
		public HttpResponseMessage Get(int schemeId)
		{
			Scheme scheme = new Scheme();

			// Id 0 yields a default scheme for the caller's context, built in memory rather than
			// loaded.
			if (schemeId == 0)
			{
				scheme.CompanyId = CurrentIdentity.DSContextId;
				scheme.Data = SchemeHelper.GetDefaultSchemeData();
			}
			else
			{
				scheme = SchemeHelper.GetScheme(schemeId, CurrentIdentity.DSContextId, CurrentIdentity.DSUserId);
			}

			// GetScheme may return null, which is then sent as the body with status 200.
			if (scheme != null)
			{
				var dataTable = SchemeHelper.ConvertSchemeDataToDataTable(scheme.Data);
				if (dataTable != null)
				{
					scheme.Appearance = AppearanceConverter.Convert(dataTable);
				}
			}

			return Request.CreateResponse(HttpStatusCode.OK, scheme);
		}

		/// <summary>
		/// This api creates a new scheme.
		/// </summary>
		/// <param name="scheme"></param>
		/// <returns></returns>
		[HttpResponseContentType(typeof(Scheme))]
		[AuthorizeSecurityRole(SecurityRole.Client)]
		public HttpResponseMessage Post(int schemeId, Scheme scheme)
		{ 
			// Add reads CompanyId, UserId, Name and Data from the scheme after ApplySchemeData has
			// run with the route id and the caller's identity, and CompanyId is cast to uint.
			SchemeHelper.ApplySchemeData(schemeId, scheme, CurrentIdentity.DSUserId, CurrentIdentity.DSContextId);
			SchemeManager.Instance.Add((uint)scheme.CompanyId, scheme.UserId, scheme.Name, scheme.Data);
			return Request.CreateResponse(HttpStatusCode.OK, scheme);
		}

		/// <summary>
		/// Updates the scheme.
		/// </summary>
		/// <param name="schemeId"></param>
		/// <param name="scheme"></param>
		/// <returns></returns>
		[HttpResponseContentType(typeof(Scheme))]
		[AuthorizeSecurityRole(SecurityRole.Client)]
		public HttpResponseMessage Put(int schemeId, Scheme scheme)
		{
			// The response starts as 400 and is replaced only when the write happens.
			var response = Request.CreateResponse(HttpStatusCode.BadRequest, scheme);
			Scheme existingScheme = null;
			if (schemeId > 0)
			{
				existingScheme = SchemeHelper.GetScheme(schemeId, CurrentIdentity.DSContextId, CurrentIdentity.DSUserId);
			}
			// A zero or negative id, or one that finds nothing, is treated as a new scheme and
			// added. An existing scheme blocks the write when CanModify is false.
			if (existingScheme == null || existingScheme.CanModify)
			{
				SchemeHelper.ApplySchemeData(schemeId, scheme, CurrentIdentity.DSUserId, CurrentIdentity.DSContextId);
				SchemeManager.Instance.Add((uint)scheme.CompanyId, scheme.UserId, scheme.Name, scheme.Data);
				// If the saved scheme still has Id 0, its id is looked up afterwards so the
				// response carries it.
				if (scheme.Id == 0)
				{
					scheme.Id = SchemeHelper.GetSchemeId(scheme, CurrentIdentity.DSContextId, CurrentIdentity.DSUserId);
				}
				response = Request.CreateResponse(HttpStatusCode.OK, scheme);
			}

			return response;
		}

		/// <summary>
		/// Deletes the scheme when schemeId is passed.
		/// </summary>
		/// <returns></returns>
		[AuthorizeSecurityRole(SecurityRole.Client)]
		public HttpResponseMessage Delete(int schemeId)
		{
			var response = Request.CreateResponse(HttpStatusCode.BadRequest);

			// Deletion needs a positive id naming a scheme the caller can modify, and anything
			// else answers 400.
			if (schemeId > 0)
			{
				var existingScheme = SchemeHelper.GetScheme(schemeId, CurrentIdentity.DSContextId, CurrentIdentity.DSUserId);
				if (existingScheme != null && existingScheme.CanModify)
				{
					SchemeManager.Instance.Delete(schemeId);
					response = Request.CreateResponse(HttpStatusCode.OK);
				}
			}

			return response;
		}
	}
}
