namespace Evsano.API.Projects
{
    #region System

    #endregion

    #region Libraries

    #endregion

    #region Application

    #endregion

    /// <summary>
    /// Represents the possible types for sample DialingMode.
    /// </summary>
    /// <remarks>
    /// Maps to DL030.DialingMode.
    /// </remarks>
    public enum DialingModes
    {
        /// <summary>
        /// Preview is 3; values 1 and 2 are not defined here.
        /// </summary>
        None = -1,
        Default = 0,
        Preview = 3
    }
}
