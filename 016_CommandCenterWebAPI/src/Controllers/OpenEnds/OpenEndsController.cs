/*
 * Returns the respondents' open-end answers to one question of a project, converted by
 * OpenEndConverter into the API's OpenEnds shape.
 */
using Evsano.Framework.Security;
using CommandCenter.API.Definition.OpenEnd;
using CommandCenter.WebAPI.Converters.OpenEnds;
using CommandCenter.WebAPI.Filters;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using Torrira.Common.DataAccessLayer;
using Torrira.Parser;

namespace CommandCenter.WebAPI.Controllers.OpenEnds
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class OpenEndsController : BaseApiController
    {
        [HttpResponseContentType(typeof(IEnumerable<CommandCenter.API.Definition.OpenEnd.OpenEnds>))]
        [AuthorizeObject("projectId", "USE_DATA_CODIFICATION")]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get(int projectId, String questionName, int currentMatrix)
        {
            // No codebook is selected, so the view manager is built with a null codebook id.
            int? currentcodebookId = null;
            var vw = OpenEndHelper.GetRespondentsViewManager(projectId, questionName, currentcodebookId, CurrentIdentity.DSUserId, CurrentIdentity.TimeZone, currentMatrix);
            // The respondents are read with an empty keyword filter and the default generator
            // options, so no keyword restriction applies.
            var ds = vw.GetRespondents(new Torrira.Business.Respondents.Views.KeyWordFilter(), false, RespondentFilterGeneratorOptions.Default, null);
            // The fourth argument is an empty string, and the caller's language is passed on for
            // the conversion.
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, OpenEndConverter.Convert(vw, ds, projectId, string.Empty, CurrentIdentity.Language));
        }
    }
}
