using System;

namespace Torrira.Business.Enums
{
    /// <summary>
    /// What a MarketSight export sends to the project's dataset.
    /// </summary>
    [Flags]
    public enum MarketSightExtractionType
    {
        /// <summary>
        /// The dictionary and the cases that the dataset does not hold yet.
        /// </summary>
        Full = 0,
        /// <summary>
        /// The dictionary alone, made anew from the questionnaire: no case is read.
        /// </summary>
        DataDictionaryOnly = 1,
        /// <summary>
        /// Every case, those the dataset already holds too.
        /// </summary>
        MarketSightRawData = 2
    }
}
