/*
 * Flag set of display positions, where Both combines Top and Bottom.
 */
using System;

namespace CommandCenter.WebAPI.Converters.Projects
{
    [Flags]
    public enum ThemeElementDisplayPosition : byte
    {
        None = 0,
        Top = 1,
        Bottom = 2,
        Both = Top + Bottom
    }
}
