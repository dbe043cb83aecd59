using System;
using System.Collections.Generic;
using System.Web;
using Evsano.API;
using Evsano.API.SurveyEngine;
using Evsano.Framework.Diagnostic.SurveyEngine;
using Torrira.SurveyEngine;
using Torrira.SurveyEngine.BLL.SessionManagement;
using Torrira.SurveyEngine.Web;

namespace Torrira.S2
{
    /// <summary>
    /// ADC engine data provider
    /// </summary>
    public class RespondentSEJSDataProvider : BaseRespondentDataProvider, IRespondentDataProvider
    {
        /// <summary>
        /// Get the answers
        /// </summary>
        /// <returns>Answers</returns>
        public AnswerCollection GetAnswers(int securedTemporaryVariableAnswersMatrix = 0)
        {
            AnswerCollection answers = (AnswerCollection)HttpContext.Current.Items["RespondentAnswers"];

            if(answers == null)
            {
                answers = new AnswerCollection();
                HttpContext.Current.Items["RespondentAnswers"] = answers;
            }

            AddSecuredTemporaryVariableAnswersStoredInSession(securedTemporaryVariableAnswersMatrix, answers);

            return answers;
        }

        /// <summary>
        /// Get an answer
        /// </summary>
        /// <param name="variableName">Variable name</param>
        /// <param name="matrix">Matrix</param>
        /// <returns>Answer</returns>
        public Answer GetAnswer(string variableName, int matrix)
        {
            return GetAnswers(matrix).GetAnswer(variableName, matrix);
        }

        /// <summary>
        /// Set answers from outside of the engine
        /// </summary>
        /// <param name="collection">Collection</param>
        public void SetAnswers(AnswerCollection collection)
        {
            HttpContext.Current.Items["RespondentAnswers"] = collection;
        }

        /// <summary>
        /// Set an answer
        /// </summary>
        /// <param name="answer">Answer</param>
        public void SetAnswer(Answer answer, bool isSecuredTemporaryVariable)
        {
            AnswerCollection answers = GetAnswers();
            answers.AddOrUpdate(answer, isSecuredTemporaryVariable);
        }

        /// <summary>
        /// Clear all answers
        /// </summary>
        public void Clear()
        {
            AnswerCollection answers = GetAnswers();
            ((Dictionary<string, MatrixAnswers>)answers).Clear();
        }

        /// <summary>
        /// Clear an answer
        /// </summary>
        /// <param name="variableName">Variable Name</param>
        /// <param name="matrix">Matrix Index</param>
        public void Clear(string variableName, int matrix)
        {
            Answer answer = GetAnswer(variableName, matrix);
            answer?.ClearMentions();
        }
    }
}
