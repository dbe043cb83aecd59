namespace CommandCenter.API.Enums
{
    /// <summary>
    /// Specifies the quotas status when filtering quota layout.
    /// </summary>
    public enum QuotaStatus
    {
        /// <summary>
        /// All is -1 and is used only as a filter value.
        /// </summary>
        All = -1,
        Open = 0,
        HalfOpen = 1,
        Closed = 2,
    }
}
