namespace Evsano.API.Projects
{
    #region System

    #endregion

    #region Libraries

    #endregion

    #region Application

    #endregion

    /// <summary>
    /// Sorting rules for sample.
    /// </summary>
    public enum SortSampleTypeEnum
    {
        // Do not change order
        RandomShuffle = 0x0,
        /// <summary>
        /// RandomShuffle is 0, so a default sort shuffles.
        /// </summary>
        Ascending = 0x1,
        Descending = 0x2,
    }
}
