/*
 * All is -1, below the settings Enabled 0, EnabledAndResetCounter 1 and Disabled 2.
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

    public enum CyclePhoneNumberEnum
    {
        All = -1,
        Enabled = 0,
        EnabledAndResetCounter = 1,
        Disabled = 2
    }
}
