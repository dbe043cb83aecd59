namespace Evsano.API.Projects
{
    #region System

    #endregion

    #region Libraries

    #endregion

    #region Application

    #endregion

    /// <summary>
    /// How the open end question must be included.
    /// </summary>
    public enum OpenEndQuestionIncludeType
    {
        /// <summary>
        /// Yes is 0, so open-end questions are included by default.
        /// </summary>
        Yes = 0,
        No,
        Only,
    }
}
