/*
 * Reporting rights as single [Flags] bits: 0x1 to 0x10 for actions and 0x1000 to 0x4000 for report
 * kinds.
 */
using System;
using Evsano.Resources;

namespace Evsano.API.Enums.Security
{
    [Flags]
    public enum ReportingFlags
    {
        View = 0x00000001,
        Modify = 0x00000002,
        Delete = 0x00000004,
        Create = 0x00000008,
        Execute = 0x00000010,
        Quota = 0x00001000,
        OpenEnd = 0x00002000,
        CrossTab = 0x00004000,
    }
}
