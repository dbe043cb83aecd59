namespace CommandCenter.API.Enums
{
    /// <summary>
    /// All is -1 and is only a filter meaning any mode. Inactive is 0, so an unset field hides
    /// cases in the command center. CounterFull starts disabling cases once the callback counter is
    /// reached.
    /// </summary>
    public enum TimeSlotModeEnum
    {
        /// <summary>
        /// Not Set, to be used when no value is available.
        /// </summary>
        All = -1,

        /// <summary>
        /// 0 - Inactive - Cases are disabled and will not be DISPLAYED in the command center.
        /// </summary>
        Inactive = 0,

        /// <summary>
        /// 1 - Active - All cases are displayed. Agents can use any command center selection method to retrieve cases.
        /// </summary>
        Active = 1,
        /// <summary>
        /// 2 - Active To Counter Full - Cases are displayed. Agents can use any command center method to retrieve cases.
        /// After Call Back Counter is met, cases are disabled.
        /// </summary>
        CounterFull = 2
    }
}
