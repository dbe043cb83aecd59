/*
 * Holds one choice's ranking position, text, response count and average ranking as a plain data
 * record.
 */
namespace Evsano.Data.Analyze
{
    public class RankingDetails
    {
        public int Position { get; set; }
        public string ChoiceText { get; set; }
        public int Responses { get; set; }
        public float AverageRanking { get; set; }
    }
}
