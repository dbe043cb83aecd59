/*
 * Returns the values of the "language" column from the caller's directory-server Languages table.
 */
using System.Data;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using System.Linq;
using CommandCenter.WebAPI.Filters;
using Evsano.Framework.Security;

namespace CommandCenter.WebAPI.Controllers.Systems
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class LanguagesController : BaseApiController
    {
        [HttpResponseContentType(typeof(string[]))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get()
        {
            // The sequence is lazy, so the table rows are read only when it is enumerated.
            var languages = CurrentIdentity.DirectoryServerClient.Languages.Rows.Cast<System.Data.DataRow>().Select(row => row.Field<string>("language"));
            return Request.CreateResponse(HttpStatusCode.OK, languages);
        }
    }
}
