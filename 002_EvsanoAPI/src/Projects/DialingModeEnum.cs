/*
 * Mirrors the DialingModes values (Default 0, Preview 3) and adds All as -1, which is the value
 * DialingModes calls None.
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

    public enum DialingModeEnum
    {
        All = -1,
        Default = DialingModes.Default,
        Preview = 3
    }
}
