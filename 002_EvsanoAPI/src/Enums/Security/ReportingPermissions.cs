/*
 * Reporting rights where action members add a ReportingFlags bit to View, so Modify is 3, Delete
 * 5, Execute 0x11 and Create 3 + 8 = 0xB; ViewTableshells at 0x8000 has no ReportingFlags
 * counterpart.
 */
using System;

namespace Evsano.API.Enums.Security
{
    [Flags]
    public enum ReportingPermissions
    {
        View = (int)ReportingFlags.View,
        Modify = View + (int)ReportingFlags.Modify,
        Delete = View + (int)ReportingFlags.Delete,
        Create = Modify + (int)ReportingFlags.Create,
        Execute = View + (int)ReportingFlags.Execute,

        Quota = (int)ReportingFlags.Quota,
        OpenEnd = (int)ReportingFlags.OpenEnd,
        CrossTab = (int)ReportingFlags.CrossTab,
        ViewTableshells = 0x00008000,
    }
}
