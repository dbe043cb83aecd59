/*
 * Serves a survey's rendered theme as downloadable files: CSS (optionally for mobile, a language
 * and a block), JavaScript, and HTML head content, each built by ThemeHelper for the current
 * client and user. Every action wraps the helper's stream in a 200 response with the matching
 * media type and an attachment disposition. A missing survey gets a 404.
 */
using Evsano.API.Exceptions;
using Evsano.API.Security;
using Evsano.API.SurveyEngine;
using Evsano.Model.Response;
using Evsano.WebAPI.Attributes;
using Evsano.WebAPI.Filters;
using Evsano.WebAPI.Helpers;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using System.Web.Http.Description;
using Evsano.Data;
using Torrira.Util;
using System.Net.Http.Headers;
using Evsano.Framework.Security;

namespace Evsano.WebAPI.Controllers.V1.Survey
{
    public class SurveyRenderThemeController : BaseApiController
    {
        /// <summary>
        /// Panelists as well as interviewers may call these actions.
        /// </summary>
        [ResponseContentType("text/css")]
        [AuthorizeSecurityRole(SecurityRole.Interviewer, SecurityRole.Panelist)]
        public HttpResponseMessage GetCSS(int surveyId, bool mobile = false, string language = null, string blockName = null)
        {
            try
            {
                // An ItemNotFoundException thrown while the helper builds the stream becomes a
                // 404; other exceptions are not handled here.
                return GenerateResponseForExportFile(ThemeHelper.GetCSS(CurrentIdentity.ClientId, CurrentIdentity.UserId, surveyId, mobile, language, blockName), "text/css");
            }
            catch (ItemNotFoundException)
            {
                return Request.CreateErrorResponse(HttpStatusCode.NotFound, "Survey does not exist");
            }
        }

        [ResponseContentType("application/javascript")]
        [AuthorizeSecurityRole(SecurityRole.Interviewer, SecurityRole.Panelist)]
        public HttpResponseMessage GetJavascript(int surveyId, string blockName = null)
        {
            try
            {
                 return GenerateResponseForExportFile(ThemeHelper.GetJavascript(CurrentIdentity.ClientId, CurrentIdentity.UserId, surveyId, blockName), "application/javascript");
            }
            catch (ItemNotFoundException)
            {
                return Request.CreateErrorResponse(HttpStatusCode.NotFound, "Survey does not exist");
            }
        }

        [ResponseContentType("text/html")]
        [AuthorizeSecurityRole(SecurityRole.Interviewer, SecurityRole.Panelist)]
        public HttpResponseMessage GetHEAD(int surveyId, string blockName = null)
        {
            try
            {
                return GenerateResponseForExportFile(ThemeHelper.GetHEAD(CurrentIdentity.ClientId, CurrentIdentity.UserId, surveyId, blockName), "text/html");
            }
            catch (ItemNotFoundException)
            {
                return Request.CreateErrorResponse(HttpStatusCode.NotFound, "Survey does not exist");
            }
        }

        /// <summary>
        /// StreamContent reads from the given stream when the body is sent, so the stream must stay
        /// readable until then. The attachment disposition carries no file name.
        /// </summary>
        private HttpResponseMessage GenerateResponseForExportFile(Stream stream, string mimeType)
        {
            HttpResponseMessage message = new HttpResponseMessage();
            message.StatusCode = HttpStatusCode.OK;
            message.Content = new StreamContent(stream);
            message.Content.Headers.ContentType = new MediaTypeHeaderValue(mimeType);
            message.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment");
            return message;
        }
    }
}
