namespace CommandCenter.API.Enums
{
    /// <summary>
    /// Specifies when Previous, Next and Save and Continue options should be available to users?
    /// </summary>
    public enum AllowSaveNContinueOptions
    {
        /// <summary>
        /// Always available
        /// </summary>
        Always = 0,
        /// <summary>
        /// Not available for completed interviews
        /// </summary>
        NotCompleted = 1,
        /// <summary>
        /// Always unavailable
        /// </summary>
        Never = 2
    }
}
