namespace CommandCenter.API.Enums
{
    /// <summary>
    /// Specifies the status of quota when it is set as the default quota.
    /// </summary>
    public enum QuotaDefaultStatus
    {
        /// <summary>
        /// Default quota cannot be Closed; only Open or HalfOpen.
        /// </summary>
        Open = 0,
        HalfOpen = 1,
    }
}
