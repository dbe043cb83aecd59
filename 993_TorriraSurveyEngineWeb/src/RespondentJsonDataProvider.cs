using System;
using System.Linq;
using System.Web;

using Evsano.API;
using Evsano.API.Enums;
using Evsano.API.SurveyEngine;
using Newtonsoft.Json;
using Torrira.Diagnostic;
using Torrira.SurveyEngine.BLL.Context;

namespace Torrira.SurveyEngine.Web
{
    /// <summary>
    /// Represents an access to respondent data, in JSON format.
    /// </summary>
    public class RespondentJsonDataProvider : BaseRespondentDataProvider, IRespondentDataProvider
    {
        /// <summary>
        /// Return true only the provider has the collection for the given variable name and a matrix same as expected.
        /// </summary>
        /// <param name="variableName">String representation of the question variable name.</param>
        /// <param name="matrix">Index of the answer (-> Matrix).</param>
        /// <returns>The answer if exists else null.</returns>
        public Answer GetAnswer(string variableName, int matrix)
        {
            // The matrix argument is passed on as the secured temporary variable matrix, so
            // reading also merges session-stored answers for that matrix.
            var collection = GetAnswers(matrix);

            if (collection != null && collection.ContainsKey(variableName) && collection[variableName].ContainsKey(matrix))
            {
                return collection[variableName][matrix];
            }
            return null;
        }

        /// <summary>
        /// Set a answer.
        /// </summary>
        /// <param name="answer">
        /// The answer.
        /// </param>
        public void SetAnswer(Answer answer, bool isSecuredTemporaryVariable = false)
        {
            GetAnswers().AddOrUpdate(answer, isSecuredTemporaryVariable);
        }

        /// <param name="securedTemporaryVariableAnswersMatrix">
        /// If the value is present in the request without matching the current respondent's answers, then the issue arises from a particular use case whereby a regular user is attempting to override their own answers, 
        /// for instance, by manipulating URL variables. In response, the answers will be deleted. In this specific scenario, we defend against this by retaining a set of answers as submitted server side (assumed from a previously valid page), 
        /// and then compare them to the answers that have been modified. If they match, we will treat them as valid answers. This approach is particularly relevant for handling login questions or post-sample activities. 
        /// The matrix that answers must correspond to
        /// </param>
        /// if 0 then this answer is not marked as temporary variable and will be part of secured temporary variable store
        public AnswerCollection GetAnswers(int securedTemporaryVariableAnswersMatrix = 0)
        {
            // Answers are cached in HttpContext.Items, so they are built once per request.
            var answers = (Evsano.API.AnswerCollection)HttpContext.Current.Items[SurveyEngineRequest.Query.Fields.RespondentAnswers];

            if (answers == null)
            {
                // Ensure answers are still valid since S2 has been loaded
                // In some weird special case data can be not as expected due to customization we can't manage (EXP: end survey redirection...)
                bool isDataValid = true;
                // In Preview mode, posted answers are used only if the posted generation timestamp
                // matches the session's validation date.
                if (RespondentContext.Current.ProjectMode == ProjectMode.Preview)
                {
                    long time = 0;
                    long.TryParse(HttpContext.Current.Request.Form[SurveyEngineRequest.Query.Fields.GenerationTimestamp], out time);
                    // Throws when Preview mode has no respondent session.
                    isDataValid = new DateTime(time) == RespondentContext.Current.Session.DataValidationDate;
                }

                if (isDataValid)
                {
                    var answerString = HttpContext.Current.Request.Form[SurveyEngineRequest.Query.Fields.RespondentAnswers];
                    if (!string.IsNullOrEmpty(answerString))
                    {
                        try
                        {
                            // A malformed JSON string is logged and ignored, falling back to the
                            // DB or an empty collection.
                            answers = JsonConvert.DeserializeObject<AnswerCollection>(answerString);
                        }
                        catch (Exception e)
                        {
                            Logger.Error(e, $"Unable to deserialize respondent answers. JSON string \'{answerString}\'");
                        }
                    }
                }


                if (answers == null)
                {
                    //If no JSON answers, let's try to get them from the DB (Used when looping or viewing answers or respondent on preview mode.)
                    if (RespondentContext.Current.ProjectMode == ProjectMode.Preview && RespondentContext.Current.Session.RespondentId != 0)
                    {
                        answers = RespondentContext.Current.Project.Respondents.DataManager.GetAnswers(RespondentContext.Current.Session.RespondentId, false);
                    }
                    else
                    {
                        answers = new Evsano.API.AnswerCollection();
                    }
                }

                // Stored before the secured merge below, so every call merges into the same cached
                // collection.
                HttpContext.Current.Items[SurveyEngineRequest.Query.Fields.RespondentAnswers] = answers;
            }

            // Runs on every call, including when the answers were already cached.
            AddSecuredTemporaryVariableAnswersStoredInSession(securedTemporaryVariableAnswersMatrix, answers);

            return answers;
        }

        /// <summary>
        /// Clear the storage of a specific answer.
        /// </summary>
        /// <param name="variableName">
        /// The name of the question.
        /// </param>
        /// <param name="matrix">
        /// Matrix identifier.
        /// </param>
        public void Clear(string variableName, int matrix)
        {
            this.GetAnswers().Clear(variableName, matrix);
        }

        /// <summary>
        /// Clear all answers.
        /// </summary>
        public void Clear()
        {
            // Replaces only the per-request cache; a later GetAnswers call still merges
            // session-stored secured variables.
            HttpContext.Current.Items[SurveyEngineRequest.Query.Fields.RespondentAnswers] = new AnswerCollection();
        }

        /// <summary>
        /// Will return AnswerCollection from RespondentJsonDataProvider without the temporarry variables, and the Double encoding has been resolved
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            AnswerCollection answerCollection = GetAnswers();

            JsonSerializerSettings jsonSerializationSetting = new JsonSerializerSettings
            {
                StringEscapeHandling = StringEscapeHandling.EscapeHtml
            };

            return JsonConvert.SerializeObject(
                answerCollection.Where(a => a.Value.Values.Any(v => !v.IsSecuredTemporaryVariable)).ToDictionary(pair => pair.Key, pair => pair.Value),
                Formatting.None,
                jsonSerializationSetting);
        }

        public void SetAnswers(AnswerCollection collection)
        {
            throw new NotSupportedException();
        }
    }
}
