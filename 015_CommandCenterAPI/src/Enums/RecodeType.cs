namespace CommandCenter.API.Enums
{
    /// <summary>
    /// Specifies method to use for recoding
    /// </summary>
    public enum RecodeType
    {
        /// <summary>
        /// Find and Replace method. (use "Find").
        /// </summary>
        FindAndReplace = 0,

        /// <summary>
        /// Replace Value (use "ReplaceBy" value.).
        /// </summary>
        Replace = 1,

        /// <summary>
        /// Add Value (use "ReplaceBy" value.).
        /// </summary>
        AddCode = 2

    }
}
