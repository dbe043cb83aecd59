namespace Evsano.API.Projects
{
    #region using
    #endregion

    /// <summary>
    /// Enum for sample history dialing mode.
    /// </summary>
    public enum HistoryDialingModeEnum
    {
        /// <summary>
        /// All is 0 here, unlike DialingModeEnum where All is -1.
        /// </summary>
        All = 0,
        NonPredictive,
        Predictive,
        Preview
    }
}
