/*
 * Holds one respondent's answers and optional coordinates in memory, with answers starting as an
 * empty collection.
 */
using Evsano.API;

namespace Torrira.SurveyEngine.DAL
{
    public class InMemoryRespondentData
    {
        public AnswerCollection Answers { get; set; } = new AnswerCollection();
        public decimal? Latitude { get; set; }
        public decimal? Longitude { get; set; }
    }
}
