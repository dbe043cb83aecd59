namespace CommandCenter.API.Enums
{
    /// <summary>
    /// Specifies which browsed cases an action applies to
    /// </summary>
    public enum BrowseSelectionEnum
    {
        /// <summary>
        /// First and Random take the count from NumberOfCases; All ignores it.
        /// </summary>
        All = 0,
        First = 1,
        Random = 2
    }
}
