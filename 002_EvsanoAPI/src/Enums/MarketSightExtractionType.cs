/*
 * Bit flags whose combined members are sums of the others; for example, ReplaceAll is 1 + 4 + 8 =
 * 13.
 */
namespace Evsano.API.Enums
{
    using System;

    [Flags]
    public enum MarketSightExtractionType : int
    {
        AppendVariables = 1,
        AppendCases = 2,
        ReplaceCases = 4,
        ReplaceDataset = 8,
        AppendBoth = 1 + 2,
        ReplaceBoth = 1 + 4,
        ReplaceAll = 1 + 4 + 8
    }
}
