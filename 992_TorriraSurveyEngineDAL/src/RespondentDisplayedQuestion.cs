/*
 * Pairs a displayed question id with the matrix it was shown in; both values stay settable after
 * construction.
 */
using Evsano.API.SurveyEngine;

namespace Torrira.SurveyEngine.DAL
{
    public class RespondentDisplayedQuestion : IRespondentDisplayedQuestion
    {
        public RespondentDisplayedQuestion(int questionId, int matrix)
        {
            QuestionId = questionId;
            Matrix = matrix;
        }

        public int QuestionId { get; set; }

        public int Matrix { get; set; }
    }
}
