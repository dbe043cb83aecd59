/*
 * Accepts a JSON MarketSightDatasetUpdateInfo in the request body from system-role callers. It
 * creates a MarketSight extraction for the project on behalf of the current user and returns the
 * same info with the count of new respondents filled in.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Description;
using CommandCenter.API.Definition.System;
using CommandCenter.WebAPI.Filters;
using CommandCenter.WebAPI.Helpers;
using Newtonsoft.Json;
using Evsano.Framework.Security;

namespace CommandCenter.WebAPI.Controllers.Systems
{
    [ApiExplorerSettings(IgnoreApi = true)]
    [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.System)]
    public class ProjectMarketSightDatasetsController : BaseApiController
    {
        public async Task<HttpResponseMessage> Post(int projectId)
        {
            MarketSightDatasetUpdateInfo infos = null;
            try
            {
                var stream = await Request.Content.ReadAsStreamAsync();
                // An empty body is rejected with 400 and a reason phrase before any parsing.
                if (stream.Length <= 0)
                {
                    throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.BadRequest) { ReasonPhrase = "File answer not provided" });
                }

                using (var reader = new StreamReader(stream))
                {
                    var info = await reader.ReadToEndAsync();
                    // The whole body is read as text and deserialized with Json.NET.
                    infos = JsonConvert.DeserializeObject<MarketSightDatasetUpdateInfo>(info);
                }
            }
            catch (WebException e)
            {
                new StreamReader(e.Response.GetResponseStream()).ReadToEnd();
            }

            // The current directory-server user is loaded and cast to VxUser, which is the type
            // the extraction helper takes.
            var user = (DirectoryServer.VxUser)CurrentIdentity.DirectoryServerClient.GetUser((uint)CurrentIdentity.DSUserId);

            // The helper's return value is stored on the info object, so the response reports how
            // many new respondents the extraction produced.
            infos.NewRespondentsCount = ExtractionHelper.CreateMarketSightExtraction(CurrentIdentity.DirectoryServerClient, user, (uint)projectId, infos);

            return Request.CreateResponse(HttpStatusCode.OK, infos);
        }
    }
}
