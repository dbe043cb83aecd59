/*
 * Byte code telling whether points are credited (0) or debited (1).
 */
#region using
#endregion

namespace Evsano.API.Panel
{
    #region System

    #endregion

    #region Libraries

    #endregion

    #region Application

    #endregion

    public enum PointsOperation : byte
    {
        Credit,
        Debit
    }
}
