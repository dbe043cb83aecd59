namespace Evsano.API.Projects
{
    #region System

    #endregion

    #region Libraries

    #endregion

    #region Application

    #endregion

    /// <summary>
    /// Value stored in DL075, denotes action to take for timeslot regarding its counter full option.
    /// </summary>
    public enum TimeSlotCounterFullEnum
    {
        /// <summary>
        /// The values are listed out of order: DropCallBack is 0 and is the default.
        /// </summary>
        LiftTimeSlotRestriction = 0x1,
        DropCallBack = 0x0
    }
}
