/*
 * Lists the project modules that are linked to one telephony server and returns them as Pronto
 * modules. The server is looked up, and the number extracted from its name becomes a "ProntoNo="
 * filter. The server's dialer type property decides which item kind is searched under the working
 * company's top group of kind 11001.
 */
using Evsano.Framework.Security;
using CommandCenter.API.Definition.Projects;
using CommandCenter.API.Enums;
using CommandCenter.WebAPI.Converters;
using CommandCenter.WebAPI.Filters;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;

namespace CommandCenter.WebAPI.Controllers.Modules
{
    /// <summary>
    /// This service supports the querying of the projects associated to the telephony server.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class SystemModuleAssociatedProjectsController : BaseApiController
    {
        /// <summary>
        /// GET - Gets the projects associated to the telephony server.
        /// </summary>
        /// <param name="prontoId">The telephony server Id.</param>
        [HttpResponseContentType(typeof(IEnumerable<Module>))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get(int prontoId)
        {
            var driver = CurrentIdentity.DirectoryServerClient.GetProntoServer(ModulesHelper.GetProntoId(prontoId));
            var filter = $"ProntoNo={ModulesHelper.ExtractProntoNumber(driver.Name)}";
            // A missing property falls back to "automatic". Lowercasing means "Automatic" also
            // selects kind 1001 below, while any other value, such as "manual", selects 1008.
            var module = driver.GetPagePropertyValue(10003u, "System.DialerType", "automatic").ToLower();
            var projects = CurrentIdentity.DirectoryServerClient.GetGroupListItemDescByAdvanced
                                (CurrentIdentity.DirectoryServerClient.GetTopGroupWithKindForWorkingCompany(11001u)
                                , new uint[] { 2 }
                                , module.Equals("automatic") ? 1001u : 1008u
                                , new uint[] { 1, 2, 4, 14, 14, 15 }
                                , filter).GetDataTable();

            // Every row is converted with ModuleType.Pronto, whichever of the two kinds was
            // searched.
            return Request.CreateResponse(HttpStatusCode.OK, ModulesConverter.Convert(projects, ModuleType.Pronto, CurrentIdentity.DirectoryServerClient));
        }
    }
}
