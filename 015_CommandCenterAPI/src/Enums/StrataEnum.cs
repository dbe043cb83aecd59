namespace CommandCenter.API.Enums
{
    /// <summary>
    /// Specifies which strata to return calculated results for
    /// </summary>
    public enum StrataEnum
    {
        /// <summary>
        /// Means that any of the strata have been completely met
        /// </summary>
        All = 0,
        /// <summary>
        /// Means that any of the strata have not been completely met
        /// </summary>
        OpenOnly = 1,
    }
}
