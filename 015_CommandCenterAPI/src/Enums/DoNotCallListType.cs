namespace CommandCenter.API.Enums
{
    /// <summary>
    /// Chooses how the do-not-call list is applied; DoNotUse is the default 0.
    /// </summary>
    public enum DoNotCallListType
    {
        /// <summary>
        /// Do not use
        /// </summary>
        DoNotUse = 0,

        /// <summary>
        /// Enforce
        /// </summary>
        Enforce = 1,

        /// <summary>
        /// Enforce with expiration
        /// </summary>
        EnforceWithExpiration = 2
    }
}
