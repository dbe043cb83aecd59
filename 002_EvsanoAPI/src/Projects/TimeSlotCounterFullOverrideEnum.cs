namespace Evsano.API.Projects
{
    /// <summary>
    /// Value stored in DL075, denotes action to take for timeslot regarding its counter full option.
    /// </summary>
    public enum TimeSlotCounterFullOverrideEnum
    {
        /// <summary>
        /// Use original behavior: Drop sample
         /// </summary>
         Default = 0x0,
        /// <summary>
        /// Override sample and LiftTimeSlotRestriction
        /// </summary>
        LiftTimeSlotRestriction = 0x1,
        /// <summary>
        /// Override sample and DropCallBack
        /// </summary>
        DropCallBack = 0x2
    }
}
