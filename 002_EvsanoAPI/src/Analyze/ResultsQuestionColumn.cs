/*
 * Holds a question column's id, position and heading text.
 */
namespace Evsano.API.Analyze
{
    public class ResultsQuestionColumn
    {
        public int Id { get; set; }

        public int Position { get; set; }

        public string Text { get; set; }
    }
}
