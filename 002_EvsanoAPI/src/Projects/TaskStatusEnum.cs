/*
 * Codes a task's status, from Stopped 0 (the default) to Failed 4.
 */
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

    public enum TaskStatusEnum
    {
        Stopped = 0,
        Pending,
        Running,
        Completed,
        Failed
    }
}
