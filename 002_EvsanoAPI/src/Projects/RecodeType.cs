namespace Evsano.API.Projects
{
    #region using
    #endregion

    /// <summary>
    /// Recode type.
    /// </summary>
    public enum RecodeType // Type of recode
    {
        /// <summary>
        /// Explicit start at 0 so the stored values are fixed.
        /// </summary>
        FindAndReplace = 0,
        Replace,
        AddCode
    }
}
