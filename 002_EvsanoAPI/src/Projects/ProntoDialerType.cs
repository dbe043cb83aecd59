/*
 * Codes a Pronto dialer as Auto (0), Manual (1) or Both (2).
 */
namespace Evsano.API.Projects
{
    #region System

    #endregion

    #region Libraries

    #endregion

    #region Application

    #endregion
    public enum ProntoDialerType
    {
        Auto = 0,
        Manual,
        Both
    }
}
