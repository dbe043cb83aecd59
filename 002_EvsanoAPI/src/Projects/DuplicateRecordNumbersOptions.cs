namespace Evsano.API.Projects
{
    #region System

    #endregion

    #region Libraries

    #endregion

    #region Application

    #endregion

    /// <summary>
    /// Describes what to do with duplicate record numbers on import.
    /// </summary>
    public enum DuplicateRecordNumbersOptions
    {
        /// <summary>
        /// Ignore is 0, the default.
        /// </summary>
        Ignore = 0,
        Update,
        Abort
    }
}
