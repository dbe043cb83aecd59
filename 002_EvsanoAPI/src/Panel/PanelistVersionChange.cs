namespace Evsano.API.Panel
{
    #region System

    #endregion

    #region Libraries

    #endregion

    #region Application

    #endregion

    /// <summary>
    /// Panelist version change
    /// </summary>
    public enum PanelistVersionChange : byte
    {
        /// <summary>
        /// Version created
        /// </summary>
        Created = 0x1,
        /// <summary>
        /// Version modified
        /// </summary>
        Modified = 0x2,
        /// <summary>
        /// Version imported
        /// </summary>
        Imported = 0x3,
        /// <summary>
        /// Version anonymized
        /// </summary>
        Anonymized = 0x4,
        RespondentAttributeUpdated = 5,
    }
}
