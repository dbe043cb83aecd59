namespace Evsano.API.Projects
{
    #region System

    #endregion

    #region Libraries

    #endregion

    #region Application

    #endregion

    /// <summary>
    /// An enumeration of synchronization result values.
    /// </summary>
    public enum SynchResults
    {
        /// <summary>
        /// SendBackToServer is 0, the default.
        /// </summary>
        SendBackToServer = 0,
        KeepOnClient
    }
}
