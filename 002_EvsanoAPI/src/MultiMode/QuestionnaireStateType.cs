namespace Evsano.API.MultiMode
{
    #region System

    #endregion

    #region Libraries

    #endregion

    #region Application

    #endregion

    /// <summary>
    /// Enumeration for the questionnaire state.
    /// </summary>
    public enum QuestionnaireStateType
    {
        /// <summary>
        /// Published is 0, so a default value reads as published.
        /// </summary>
        Published = 0x0, //writable, but publishable.
        Editing, //writable and dynamicstructureable.
        /// <summary>
        /// Unknown is the last value (2), not 0.
        /// </summary>
        Unknown
    };
}
