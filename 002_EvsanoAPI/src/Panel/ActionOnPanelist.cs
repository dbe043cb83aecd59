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
    /// Enumeration of the actions to do based on a filter.
    /// </summary>
    public enum ActionOnPanelist : byte
    {
        /// <summary>
        /// Selects which panelists an action applies to: everyone, one, a chosen set, or those
        /// matching a filter.
        /// </summary>
        All = 0x0,
        Single,
        Selected,
        Filtered
    }
}
