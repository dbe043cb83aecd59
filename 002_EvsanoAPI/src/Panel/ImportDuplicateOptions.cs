#region using
#endregion

namespace Evsano.API.Panel
{
    #region System

    using System;

    #endregion

    #region Libraries

    #endregion

    #region Application

    #endregion

    /// <summary>
    /// Action to take as to what field(s) will be used when trying to find a duplicate in the panel
    /// or the import file.
    /// </summary>
    [Flags]
    public enum ImportDuplicateOptions
    {
        /// <summary>
        /// Flags: keys combine, e.g. Email | UserName = 0x11 checks both.
        /// </summary>
        Never = 0x0,
        Email = 0x1,
        FirstLastName = 0x2,
        FirstLetterOfFirstLastName = 0x4,
        FirstLastNameSoundex = 0x8,
        UserName = 0x10,
        Reject = 0x20
    }
}
