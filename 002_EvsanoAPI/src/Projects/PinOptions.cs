/*
 * Codes PIN creation as NoPin 0 (the default), Generate 1 or Import 2.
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
    /// Options for PIN creation.
    /// </summary>
    public enum PinOptions
    {
        NoPin = 0,
        Generate,
        Import,
    }
}
