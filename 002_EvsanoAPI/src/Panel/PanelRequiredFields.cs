/*
 * Bit flags naming which panelist fields are required. Each member is one bit, from None 0 to
 * Custom2 524288, so members combine with bitwise OR; for example, FirstName | Email is 1 + 4 = 5.
 */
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
    /// Possible required fields for a panelist.
    /// </summary>
    [Flags]
    public enum PanelRequiredFields
    {
        None = 0x0,
        FirstName = 0x1,
        LastName = 0x2,
        Email = 0x4,
        UserName = 0x8,
        Password = 0x10,
        Gender = 0x20,
        DateOfBirth = 0x40,
        TimeZone = 0x80,
        Language = 0x100,
        /// <summary>
        /// Values switch from hex to decimal here but keep doubling: 512 is 0x200.
        /// </summary>
        CellPhone = 512,
        Comment = 1024,
        DoNotEmail = 2048,
        HomePhone = 4096,
        WorkPhone = 8192,
        Title = 16384,
        MiddleName = 32768,
        PhoneNumber = 65536,
        Company = 131072,
        Custom1 = 262144,
        Custom2 = 524288,
    }
}
