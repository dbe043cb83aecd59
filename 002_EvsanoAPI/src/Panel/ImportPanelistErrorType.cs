/*
 * Codes the errors found in a panelist import row. Each member up to PanelDuplicateSoundex is a
 * single bit, grouped as empty or invalid fields (0x1 to 0x800), duplicates within the file
 * (0x2000 to 0x20000) and duplicates already in the panel (0x100000 to 0x1000000). Several of
 * these can be OR-ed into one int, although the enum carries no Flags attribute.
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
    /// Panelist import status.
    /// </summary>
    public enum ImportPanelistErrorType
    {
        FirstNameEmpty = 0x1,
        LastNameEmpty = 0x2,
        EmailEmpty = 0x4,
        GenderEmpty = 0x8,
        DOBEmpty = 0x10,
        UsernameEmpty = 0x20,
        PasswordEmpty = 0x40,
        EmailInvalid = 0x80,
        AttributeEmpty = 0x100,
        AttributeInvalid = 0x200,
        LanguageEmpty = 0x400,
        TimeZoneEmpty = 0x0800,

        /// <summary>
        /// Bit 0x1000 is skipped between the field errors and the file duplicates.
        /// </summary>
        FileDuplicateUserName = 0x2000,
        FileDuplicateEmail = 0x4000,
        FileDuplicateName = 0x8000,
        FileDuplicateFirstNameFirstLetterAndLastName = 0x10000,
        FileDuplicateSoundex = 0x20000,

        PanelDuplicateUserName = 0x0100000,
        PanelDuplicateEmail = 0x0200000,
        PanelDuplicateName = 0x0400000,
        PanelDuplicateFirstNameFirstLetterAndLastName = 0x800000,
        PanelDuplicateSoundex = 0x1000000,
        /// <summary>
        /// These five are consecutive codes just above 0x1000000 (16777216), not powers of two like
        /// the members above.
        /// </summary>
        FileDuplicate = 16777217,
        InvalidColumns = 16777218,
        KeyDuplicate = 16777219,
        ValidationError = 16777220,
        PanelDuplicate = 16777221,
    }
}
