namespace CommandCenter.API.Enums
{
    /// <summary>
    /// Picks which screen a case filter belongs to; values are persisted.
    /// </summary>
    public enum CaseFilterTypeEnum
    {
        /// <summary>
        /// Used for modifying the contents of the browse
        /// </summary>
        Browse = 0,

        /// <summary>
        /// Used for when you want to see the contents of openends for a project
        /// </summary>
        OpenEnd = 1,

        /// <summary>
        /// Used for when you want to configure your callback assignment query
        /// </summary>
        Callback = 2,
    }
}
