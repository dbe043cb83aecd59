namespace Evsano.API.Projects
{
    #region System

    #endregion

    #region Libraries

    #endregion

    #region Application

    #endregion

    /// <summary>
    /// Describes synchronization modes.
    /// </summary>
    /// <remarks>
    /// Maps to DL030.SynchMode
    /// </remarks>
    public enum SynchronizationMode
    {
        /// <summary>
        /// AppendNew is 0; the values are stored, so keep the order.
        /// </summary>
        AppendNew = 0,
        Update,
        UpdateSelected,
        UpdateUnselected,
    }
}
