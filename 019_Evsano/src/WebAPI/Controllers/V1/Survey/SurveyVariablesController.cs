/*
 * Serves the list of a survey's variables, with their question text and choices, once the caller
 * passes a permission check. The list is built from the questionnaire context, and HTML tags are
 * stripped from every text. It is cached under a key made from the client, the survey and the
 * questionnaire's last modification time, so an edit leads to a fresh build. A cached entry that
 * fails to load is logged and treated as a miss. Text comes in the requested language, else the
 * survey's default language, else English.
 */
using Evsano.API.Entities;
using Evsano.API.Enums.Security;
using Evsano.API.Exceptions;
using Evsano.API.SAT;
using Evsano.API.Services;
using Evsano.API.WebAPI.Definition.Survey.Question;
using Evsano.Data;
using Evsano.Framework.Security;
using Evsano.WebAPI.Attributes;
using Evsano.WebAPI.Filters;
using Microsoft.Web.Http;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Http;
using System.Web.Http.Description;
using Torrira.Diagnostic;
using Torrira.SAT.BLL;
using Torrira.SAT.BLL.DataServices;

namespace Evsano.WebAPI.Controllers.V1.Survey
{
    /// <summary>
    /// This resource allows a client to list and retrieve variables for a survey.
    /// </summary>
    public class SurveyVariablesController : BaseApiController
    {
        /// <summary>
        /// Get all variables of a survey.
        /// </summary>
        /// <param name="surveyId">Survey Identifier</param>
        /// <param name="language">Two-Character Language Code</param>
        /// <returns>The variables of the survey</returns>
        [ResponseType(typeof(IEnumerable<Variable>))]
        [AuthorizeSecurityRole(SecurityRole.Viewer)]
        public HttpResponseMessage Get(int surveyId, string language = null)
        {
            // The check uses the ModifyQuestionnaire permission for this survey and the current
            // user; without it the request ends with 403 before any questionnaire data is loaded.
            if (!DataContext.Current.Security.HasPermission(Permissions.ModifyQuestionnaire, surveyId, CurrentIdentity.UserId))
            {
                return Request.CreateErrorResponse(HttpStatusCode.Forbidden, "User does not have permissions to view this survey.");
            }

            var questionnaireContext = ContextProvider.GetQuestionnaireContext(CurrentIdentity.ClientId, surveyId, CurrentIdentity.UserId, false);

            DateTime lastModificationDate;
            // Reading the questionnaire can raise ItemNotFoundException, which is turned into a
            // 404 response thrown as an HttpResponseException.
            try
            {
                lastModificationDate = questionnaireContext.Questionnaire.LastModificationDate.Value;
            }
            catch (ItemNotFoundException)
            {
                throw new HttpResponseException(Request.CreateErrorResponse(HttpStatusCode.NotFound, "Questionnaire does not exist"));
            }

            // The modification time is part of the key, to the millisecond, with FFF dropping
            // trailing zero fractions. Saving the questionnaire therefore produces a new key, and
            // earlier entries are never read again.
            var cacheKey = $"SurveyVariables_Client{CurrentIdentity.ClientId}_Survey{surveyId}_{lastModificationDate.ToString("yyyyMMddHHmmssFFF")}";

            using (var dataCache = new DataServiceCache())
            {
                List<Evsano.API.WebAPI.Definition.Survey.Question.Variable> variables = null;
                // Any failure to read or deserialize the cached entry is logged and leaves
                // variables null, which falls through to a full rebuild.
                try
                {
                    variables = dataCache.Get<List<Evsano.API.WebAPI.Definition.Survey.Question.Variable>>(cacheKey);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, $"Unable to deserialize variable cache file {cacheKey}");
                }

                if (variables == null)
                {
                    // Language resolution only runs on a cache miss. The order is the request
                    // value, then the version's default survey language, then "en" when both are
                    // blank.
                    if (string.IsNullOrWhiteSpace(language))
                    {
                        language = questionnaireContext.QuestionnaireVersion.SurveyOption.DefaultLanguage;

                        if (string.IsNullOrWhiteSpace(language))
                        {
                            language = "en";
                        }
                    }

                    var survVariables = new List<Evsano.API.WebAPI.Definition.Survey.Question.Variable>();

                    var qVariables = questionnaireContext.Variables.GetAllVariables();

                    // regex to remove html tags from the variable question
                    Regex regexHtmlTags = new Regex("<(.|\\n)*?>");
                    // The lazy pattern removes each tag from '<' to the nearest '>', across line
                    // breaks; for example "<b>Age</b>?" becomes "Age?".
                    foreach (var qVariable in qVariables)
                    {
                        var qQuestion = qVariable.Question;

                        //clean question text string
                        string questionText = CleanText(qQuestion.GetText(language), regexHtmlTags);

                        //clean additional label variable text
                        string additionalLabelVariable = qQuestion.Type.IsSingleVariable ? string.Empty : CleanText(DataContext.Current.Analyze.GetVariableAdditionalLabel(qVariable, language), regexHtmlTags);

                        // A variable counts as open-ended if it is flagged itself or if its
                        // question type is named OpenEndAnswer.
                        var hasOpenEnd = qVariable.HasOpenEnd || qQuestion.Type.Name == "OpenEndAnswer";

                        // Single-variable question types get an empty additional label. Other
                        // types get the analysis label in the chosen language, also stripped of
                        // tags.
                        Evsano.API.WebAPI.Definition.Survey.Question.Variable newVariable = new Evsano.API.WebAPI.Definition.Survey.Question.Variable(qVariable.Id, qVariable.Name, additionalLabelVariable, qVariable.VariableTypeEnum, hasOpenEnd,
                            qVariable.DataTypeEnum, qVariable.MaxMentionCompiled, qVariable.CodeWidth,
                            qQuestion.Id, qQuestion.Name, questionText);

                        // Choices are copied only when a choice list exists and has entries. Each
                        // keeps its value, cleaned text, translated ImageUrl setting, visibility
                        // and default flag, and a nonzero OpenEnd becomes true.
                        if (qVariable.ChoiceList != null && qVariable.ChoiceList.Choices.Any())
                        {
                            foreach (var nChoice in qVariable.ChoiceList.Choices)
                            {
                                newVariable.Choices.Add(new Evsano.API.WebAPI.Definition.Survey.Question.Choice(nChoice.Value, CleanText(nChoice.GetText(language), regexHtmlTags), nChoice.GetTranslatableSetting("ImageUrl", language), nChoice.OpenEnd != 0, nChoice.Visible, nChoice.Default));
                            }
                        }

                        survVariables.Add(newVariable);
                    }

                    variables = survVariables;

                    // The rebuilt list is stored under the same key, so the next request for this
                    // questionnaire state is served from cache.
                    dataCache.Set(cacheKey, variables);
                }

                return Request.CreateResponse(variables ?? Enumerable.Empty<Evsano.API.WebAPI.Definition.Survey.Question.Variable>());
            }
        }

        /// <summary>
        /// Null or empty text is returned unchanged; otherwise every match of the tag pattern is
        /// removed.
        /// </summary>
        private string CleanText(string text, Regex regexHtmlTags)
        {
            string cleanText = text;

            if (!string.IsNullOrEmpty(text))
            {
                cleanText = regexHtmlTags.Replace(text, string.Empty);
            }
            return cleanText;
        }
    }
}
