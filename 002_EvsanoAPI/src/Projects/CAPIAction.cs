/*
 * Codes a CAPI action as Received (0) or Sent (1).
 */
namespace Evsano.API.Projects
{
    #region System

    #endregion

    #region Libraries

    #endregion

    #region Application

    #endregion

    public enum CAPIAction
    {
        Received = 0,
        Sent = 1
    }
}
