namespace Evsano.API.Projects
{
    #region System

    #endregion

    #region Libraries

    #endregion

    #region Application

    #endregion

    /// <summary>
    /// An enumeration of recode options.
    /// </summary>
    public enum RecodeOptionType
    {
        /// <summary>
        /// FindReplaceCode is 0.
        /// </summary>
        FindReplaceCode = 0,
        FindReplaceText,
        AddCode
    }
}
