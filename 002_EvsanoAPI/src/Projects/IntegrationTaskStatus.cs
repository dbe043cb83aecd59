#region using
#endregion

namespace Evsano.API.Projects
{
    #region System

    #endregion

    #region Libraries

    #endregion

    #region Application

    #endregion

    /// <summary>
    /// An enumeration of integration task status.
    /// </summary>
    public enum IntegrationTaskStatus
    {
        Idle = 0,
        Running,
        Completed,
        Error,
        Suspended
    }
}
