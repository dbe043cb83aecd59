/*
 * Provides the shared answer handling for respondent data managers, passing reads and writes to an
 * optional respondent data provider and leaving respondent, history, display-order and
 * block-matrix storage to subclasses. SetAnswer normalizes each mention's open end and then hands
 * the answer to CacheAnswer, which is the one place here that writes to the provider. When no
 * provider is set, reads return null and writes are dropped.
 */
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.SurveyEngine;
using System.Collections.Generic;

namespace Torrira.SurveyEngine.DAL
{
    public abstract class BaseRespondentDataManager : IRespondentDataManager
    {
        /// <summary>
        /// The constructor overwrites this initial value with the project setting; when false,
        /// SetAnswer upper-cases every open end.
        /// </summary>
        protected bool allowLowerCaseOpenEnd = true;
        /// <summary>
        /// projectInfo must not be null because its AllowLowerCaseInOpenEnds is read here; a null
        /// provider is accepted and turns answer storage off.
        /// </summary>
        public BaseRespondentDataManager(IRespondentDataProvider respondentDataProvider, ISurveyProjectSettings projectInfo)
        {
            DataProvider = respondentDataProvider;
            allowLowerCaseOpenEnd = projectInfo.AllowLowerCaseInOpenEnds;
        }
        public IRespondentDataProvider DataProvider { get; private set; }
        /// <summary>
        /// Looks up by the variable's name and the matrix only, and respondentId is not passed on.
        /// </summary>
        public virtual Answer GetAnswer(int respondentId, IVariable variable, int matrix)
        {
            return DataProvider?.GetAnswer(variable.Name, matrix);
        }
        /// <summary>
        /// The mentions of the passed answer are changed in place, so the caller's Answer holds the
        /// normalized text afterwards.
        /// </summary>
        public virtual void SetAnswer(ISurveyRespondent respondent, Answer answer)
        {
            foreach (Mention m in answer.GetMentions())
            {
                // A null open end is stored as an empty string.
                string oe = m.OpenEnd ?? "";
                if (!allowLowerCaseOpenEnd)
                {
                    // For example, with lower case disallowed, an open end of "yes please" is
                    // saved as "YES PLEASE".
                    oe = oe.ToUpper();
                }
                m.OpenEnd = oe;
            }
            CacheAnswer(respondent.Id, answer);
        }
        /// <summary>
        /// The answer is written as secured temporary if either the caller's flag or the answer's
        /// own flag is true; SetAnswer passes false, so there the answer's flag alone decides.
        /// </summary>
        protected virtual void CacheAnswer(int respondentId, Answer answer, bool isSecuredTemporaryVariable = false)
        {
            if (DataProvider != null)
            {
                DataProvider.SetAnswer(answer, isSecuredTemporaryVariable || answer.IsSecuredTemporaryVariable);
            }
        }
        /// <summary>
        /// Neither parameter is used; the provider is asked with the argument 0.
        /// </summary>
        public virtual AnswerCollection GetAnswers(int respondentId, bool isS1AnswerDebugger = false)
        {
            return DataProvider?.GetAnswers(0);
        }
        public virtual string GetRespondentGeoLoc(int respondentId)
        {
            return "";
        }
        public abstract ISurveyRespondent NewRespondent(string autoGeneratePinMask);
        public abstract ISurveyRespondent NewRespondentWithPin(string pin);
        public abstract ISurveyRespondent GetRespondent(int _id, bool readLastHistory);
        public abstract ISurveyRespondent GetRespondent(string _pin, bool readLastHistory);
        public abstract void UpdateRespondent(ISurveyRespondent _respondent);
        public abstract void UpdateRespondentDisplayedQuestions(ISurveyRespondent respondent, int matrix, List<int> questionsIds);
        public abstract void UpdateRespondentDisplayedVariables(ISurveyRespondent respondent, int matrix, List<string> variableNames);
        public abstract void UpdateRespondentTraversedQuestions(ISurveyRespondent respondent, int matrix, List<int> questionsIds);
        public abstract IEnumerable<IRespondentDisplayedQuestion> GetRespondentDisplayedQuestions(ISurveyRespondent respondent);
        public abstract IEnumerable<IRespondentDisplayedVariable> GetRespondentDisplayedVariables(ISurveyRespondent respondent);
        public abstract void UpdateRespondentOnlineStatus(ISurveyRespondent _respondent, bool _isOnline);
        public abstract void UpdateRespondentDispositionOnly(ISurveyRespondent _respondent);
        public abstract void CreateNewRespondentHistory(ISurveyRespondent respondent, global::Evsano.API.Device device, int distributionId);
        public abstract void RemoveAnswers(ISurveyRespondent respondent, AnswerInfo[] answersToRemove);
        public abstract int? GetBlockMatrix(int _respondentId, int _blockId);
        public abstract void SetBlockMatrix(int _respondentId, int _blockId, int _value);
        public abstract void UpdateRespondentGeoLoc(int respondentId, decimal longitude, decimal latitude);
        public abstract void UpdateRespondentPanelistId(int respondentId, int panelistId);
        public abstract int GetRespondentQuestionDisplayOrderPosition(int respondentId, int questionId, int matrix);
        public abstract int GetRespondentBlockRandomizationPosition(int respondentId, int blockId, int matrix);
        public abstract int GetRespondentQuestionRandomizationPosition(int respondentId, int questionId, int matrix);
        public abstract void UpdateRespondentQuestionsDisplayOrder(int respondentId, RespondentDisplayOrder displayOrder);
    }
}
