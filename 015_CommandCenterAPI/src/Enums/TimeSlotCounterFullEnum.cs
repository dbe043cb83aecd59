namespace CommandCenter.API.Enums
{
    /// <summary>
    /// Action taken when a time slot's callback counter is full.
    /// </summary>
    public enum TimeSlotCounterFullEnum
    {
        /// <summary>
        /// 0 - Drop Call Back
        /// </summary>
        DropCallBack = 0,

        /// <summary>
        /// 1 - Lift time slot restriction
        /// </summary>
        LiftTimeSlotRestriction = 1
    }
}
