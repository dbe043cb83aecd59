/*
 * Codes a CAPI result as Ok (0, the default), Error or Warning.
 */
namespace Evsano.API.Projects
{
    #region System

    #endregion

    #region Libraries

    #endregion

    #region Application

    #endregion

    public enum CAPIStatus
    {
        Ok = 0,
        Error,
        Warning
    }
}
