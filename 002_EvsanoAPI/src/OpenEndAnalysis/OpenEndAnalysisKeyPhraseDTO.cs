/*
 * Holds one key phrase and how often it occurs.
 */
using Evsano.API.DTO;

namespace Evsano.API.OpenEndAnalysis
{
    public class OpenEndAnalysisKeyPhraseDTO
    {
        public string Text { get; set; }
        public int Frequency { get; set; }
    }
}
