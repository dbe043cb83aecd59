/*
 * Codes a case state. All is 7, one above NotCompleted (6), although it is declared first, because
 * CallBack restarts the count at 0.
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

    /// <summary>
    /// Case enumeration state.
    /// </summary>
    public enum CaseEnumeration
    {
        All = 0x7,
        CallBack = 0x0,
        Missing,
        MissingPronto,
        Used,
        Unused,
        Completed,
        NotCompleted
    }
}
