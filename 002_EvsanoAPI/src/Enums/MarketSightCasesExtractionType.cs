/*
 * Int-backed case scope for extraction: All (0) or CompletedOnly (1).
 */
namespace Evsano.API.Enums
{
    public enum MarketSightCasesExtractionType : int
    {
        All = 0,
        CompletedOnly = 1
    }
}
