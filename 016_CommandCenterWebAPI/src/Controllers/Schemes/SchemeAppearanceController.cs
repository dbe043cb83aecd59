/*
 * Exposes scheme appearance data over HTTP. Every action calls the shared SchemeManager.Instance
 * and requires the Client role. Get returns the stored data for one scheme id. Post and Put both
 * store a scheme through Add, and Delete removes a scheme by id.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using System.Web.Http.Description;
using Evsano.Framework.Security;
using CommandCenter.API.Definition.Schemes;
using CommandCenter.WebAPI.Filters;
using Torrira.Data.AppearanceScheme;

namespace CommandCenter.WebAPI.Controllers.Schemes
{
    /// <summary>
    /// Keeps the controller out of the generated API description.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class SchemeAppearanceController : BaseApiController
    {
        [HttpResponseContentType(typeof(String))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get(Int32 schemeId)
        {
            return Request.CreateResponse(HttpStatusCode.OK, SchemeManager.Instance.GetSchemeData(schemeId));
        }

        [HttpResponseContentType(typeof(Scheme))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Post(Int32 schemeId, Scheme scheme)
        {
            // The cast to uint is unchecked by default, so a CompanyId of -1 reaches Add as
            // 4294967295. The response echoes the scheme that was received, not anything returned
            // by Add.
            SchemeManager.Instance.Add((uint)scheme.CompanyId, scheme.UserId, scheme.Name, scheme.Data);
            return Request.CreateResponse(HttpStatusCode.OK, scheme);
        }

        [HttpResponseContentType(typeof(Scheme))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Put(Int32 schemeId, Scheme scheme)
        {
            // Same call as Post, so an update is also stored through Add.
            SchemeManager.Instance.Add((uint)scheme.CompanyId, scheme.UserId, scheme.Name, scheme.Data);
            return Request.CreateResponse(HttpStatusCode.OK, scheme);
        }

        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Delete(Int32 schemeId)
        {
            SchemeManager.Instance.Delete(schemeId);
            return Request.CreateResponse(HttpStatusCode.OK);
        }
    }
}
