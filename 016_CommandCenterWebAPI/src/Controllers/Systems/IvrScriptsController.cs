/*
 * Returns the IVR script files of one Pronto server to client-role callers, converted to API
 * objects.
 */
using System.Net;
using System.Net.Http;
using System.Web.Http;
using CommandCenter.API.Definition.System;
using CommandCenter.WebAPI.Converters;
using CommandCenter.WebAPI.Filters;
using Evsano.Framework.Security;
using System.Collections.Generic;
using System.Web.Http.Description;

namespace CommandCenter.WebAPI.Controllers.Systems
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class IvrScriptsController : BaseApiController
    {
        [HttpResponseContentType(typeof(IEnumerable<IvrScripts>))]
        [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
        public HttpResponseMessage Get(int prontoId)
        {
            // The route id is mapped through GetProntoId before the lookup.
            var scripts = Torrira.Business.Pronto.ProntoIVRScriptFiles.GetIVRFiles(prontoId.GetProntoId(), false);

            // In the DBApplied state the endpoint still answers 200, but its body is the marker
            // string IVRListNotLoaded instead of a script list, so callers must check what the
            // body holds.
            if (scripts.State == Torrira.Business.Pronto.ProntoIVRScriptFiles.IVRFilesQueryState.DBApplied)
            {
                return Request.CreateResponse(HttpStatusCode.OK, "IVRListNotLoaded");
            }

            return Request.CreateResponse(HttpStatusCode.OK, scripts.Convert());

        }
    }
}
