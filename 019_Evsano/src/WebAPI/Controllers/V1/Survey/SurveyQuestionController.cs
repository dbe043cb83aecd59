/*
 * Serves the list of question definitions for a survey after checking the caller's View
 * permission. Results are cached under a key built from the client, the survey and the
 * questionnaire's last modification time. A cache hit skips loading and converting the questions,
 * and any change to the questionnaire produces a new key.
 */
using Evsano.API;
using Evsano.API.Enums.Security;
using Evsano.API.Exceptions;
using Evsano.API.SAT;
using Evsano.API.Security;
using Evsano.API.WebAPI.Definition.Survey.Question;
using Evsano.Data;
using Evsano.Framework.Security;
using Evsano.WebAPI.Converters.Survey;
using Evsano.WebAPI.Filters;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.Http;
using System.Web.Http.Description;
using Torrira.Diagnostic;
using Torrira.SAT.BLL;
using Torrira.SAT.BLL.DataServices;

namespace Evsano.WebAPI.Controllers.V1.Survey
{
    public class SurveyQuestionController : BaseApiController
    {

        [ResponseType(typeof(IEnumerable<Question>))]
        [AuthorizeSecurityRole(SecurityRole.Interviewer)]
        public HttpResponseMessage Get(int surveyId, string language = null)
        {
            // Permission is checked before the questionnaire is loaded, so without View the reply
            // is 403 whether or not the questionnaire exists.
            if (!DataContext.Current.Security.HasPermission(Permissions.View, surveyId, CurrentIdentity.UserId))
            {
                return Request.CreateErrorResponse(HttpStatusCode.Forbidden, "User does not have permissions to view this survey.");
            }

            //Get the questionnaire context for the current client and survey
            var context = ContextProvider.GetQuestionnaireContext(CurrentIdentity.ClientId, surveyId, CurrentIdentity.UserId);

            DateTime lastModified;
            try
            {
                lastModified = context.Questionnaire.LastModificationDate.Value;
            }
            catch (ItemNotFoundException)
            {
                throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.NotFound, "Questionnaire does not exist"));
            }

            // The timestamp is formatted down to milliseconds with FFF, which drops trailing zero
            // digits. For client 7 and survey 42 the key starts with
            // "SurveyQuestions_Client7_Survey42_".
            var cacheFileName = $"SurveyQuestions_Client{CurrentIdentity.ClientId}_Survey{surveyId}_{lastModified.ToString("yyyyMMddHHmmssFFF")}";
            using var cache = new DataServiceCache();
            IEnumerable<Question> questions = null;

            try
            {
                // A cache entry that cannot be read is logged and treated as a miss, so the
                // questions are rebuilt and the entry is written again.
                questions = cache.Get<List<Question>>(cacheFileName);
            }
            catch (Exception exc)
            {
                Logger.Error(exc, $"Unable to deserialize question cache file {cacheFileName}");
            }

            if (questions == null)
            {
                //Use DataService to load the models.
                var iQs = context.Questions.GetAllQuestions();

                //Default Language if it is not provided.
                if (string.IsNullOrWhiteSpace(language))
                {
                    // A blank language falls back to the survey's default language, and then to
                    // "en" when that is blank too.
                    language = context.QuestionnaireVersion.SurveyOption.DefaultLanguage;
                    if (string.IsNullOrWhiteSpace(language))
                    {
                        language = "en";
                    }
                }
                //Convert Service model to Definition model.
                var converter = new QuestionConverter();

                questions = converter.ConvertToQuestionDefinitions(iQs, language);
                cache.Set(cacheFileName, questions);
            }


            return Request.CreateResponse(HttpStatusCode.OK, questions);
        }
    }
}
