namespace CommandCenter.API.Enums
{
    /// <summary>
    /// Specifies mode of sort sample
    /// </summary>
    public enum SortSampleTypeEnum
    {
        /// <summary>
        /// Sort randomly
        /// </summary>
        RandomShuffle = 0,

        /// <summary>
        /// Sort by a field in ascending order
        /// </summary>
        Ascending = 1,

        /// <summary>
        /// Sort by a field in descending order
        /// </summary>
        Descending = 2
    }
}
