/*
 * Keeps the simulated respondent's answers in one in-memory AnswerCollection that every read and
 * write goes through; replacing or clearing swaps in a new collection, while single answers are
 * added or updated in place.
 */
using Evsano.API;
using Evsano.API.SurveyEngine;

namespace Torrira.SurveySimulator
{
    /// <summary>
    /// The answers of the respondent being simulated, held in memory: there is no request to read
    /// them from.
    /// </summary>
    public class SimulationRespondentDataProvider : IRespondentDataProvider
    {
        private AnswerCollection answers = new AnswerCollection();

        public AnswerCollection GetAnswers(int securedTemporaryVariableAnswersMatrix = 0)
        {
            return answers;
        }

        public Answer GetAnswer(string variableName, int matrix)
        {
            MatrixAnswers matrixAnswers;
            return answers.TryGetValue(variableName, out matrixAnswers) ? matrixAnswers.GetAnswer(matrix) : null;
        }

        public void SetAnswers(AnswerCollection collection)
        {
            // A null collection becomes an empty one, so later lookups never meet a null field.
            answers = collection ?? new AnswerCollection();
        }

        public void SetAnswer(Answer answer, bool isSecuredTemporaryVariable = false)
        {
            answers.AddOrUpdate(answer);
        }

        public void Clear()
        {
            answers = new AnswerCollection();
        }

        public void Clear(string variableName, int matrix)
        {
            MatrixAnswers matrixAnswers;
            // Clearing a matrix of a variable that has no answers does nothing.
            if (answers.TryGetValue(variableName, out matrixAnswers))
                matrixAnswers.Remove(matrix);
        }
    }
}
