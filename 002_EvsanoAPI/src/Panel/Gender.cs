/*
 * Stores a panelist's gender in one byte: NotSpecified 0, Male 1, Female 2.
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

    /// <summary>
    /// Panelist gender.
    /// </summary>
    public enum Gender : byte
    {
        NotSpecified = 0x0,
        Male,
        Female
    }
}
