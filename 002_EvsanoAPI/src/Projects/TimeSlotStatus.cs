namespace Evsano.API.Projects
{
    #region System

    #endregion

    #region Libraries

    #endregion

    #region Application

    #endregion

    /// <summary>
    /// Value stored in DL075, denotes timeslot active state.
    /// </summary>
    public enum TimeSlotStatus
    {
        /// <summary>
        /// Stored values: 0 inactive, 1 active, 2 grid out.
        /// </summary>
        Inactive = 0x0,
        Active = 0x1,
        GridOut = 0x2
    }
}
