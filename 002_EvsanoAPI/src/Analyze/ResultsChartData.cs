/*
 * Holds one chart point: an answer text and how often it occurs.
 */
namespace Evsano.API.Analyze
{
    public class ResultsChartData
    {
        public int Frequency { get; set; }

        public string Answer { get; set; }
    }
}
