/*
 * Totals collected signatures by count and byte size.
 */
namespace Evsano.API.Analyze
{
    public class ResultsSignatureStatistics
    {
        public int SignaturesCount { get; set; }

        public long TotalSize { get; set; }
    }
}
