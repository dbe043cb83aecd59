/*
 * Returns the decoded survey token for a token string supplied by the caller, but only for tokens
 * that belong to the current client. The constructor creates the token factory, and Get uses it to
 * parse the string. A parse failure and a token for another client both yield the same 400
 * "Invalid survey token." response.
 */
using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Web.Http;
using System.Web.Http.Description;
using System.Web.Http.Results;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Exceptions;
using Evsano.Data;
using Evsano.WebAPI.Filters;
using Evsano.WebAPI.Helpers;
using Newtonsoft.Json;
using Evsano.API.Enums.Security;
using Evsano.API.Security;
using System.Net.Http.Headers;
using Evsano.WebAPI.Converters.Survey;
using Evsano.API.WebAPI.Definition.Survey.Question;
using Evsano.API.Exceptions.SurveyEngine;
using Evsano.Framework.Security;
using Torrira.Diagnostic;

namespace Evsano.WebAPI.Controllers.V1.Survey
{
    public class SurveyMetadataController : BaseApiController
    {
        /// <summary>
        /// Created once per controller instance; only Get uses it, to parse the request parameter.
        /// </summary>
        private readonly API.SurveyEngine.ISurveyTokenFactory surveyTokenFactory;

        public SurveyMetadataController()
        {
            this.surveyTokenFactory = new Data.Factory.SurveyTokenFactory();
        }


        [ResponseType(typeof(API.SurveyEngine.SurveyToken))]
        [AuthorizeSecurityRole(SecurityRole.Interviewer)]
        public HttpResponseMessage Get(string surveyToken)
        {
            API.SurveyEngine.SurveyToken st;

            try
            {
                st = this.surveyTokenFactory.FromRequestParam(surveyToken);
            }
            catch (InvalidSurveyAccessException ex)
            {
                Logger.Error(ex);
                return Request.CreateErrorResponse(HttpStatusCode.BadRequest, "Invalid survey token.");
            }
            

            // A token that parses but names another client gets the same 400 text as an unparsable
            // one; only a warning is logged.
            if (st.ClientId != CurrentIdentity.ClientId)
            {
                Logger.Warning("Trying to access unauthorized survey token metadata.");
                return Request.CreateErrorResponse(HttpStatusCode.BadRequest, "Invalid survey token.");
            }

            return Request.CreateResponse(HttpStatusCode.OK, st);
    }
}
}
