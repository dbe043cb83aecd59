namespace CommandCenter.API.Enums
{
    /// <summary>
    /// Determines callback assignment algorithm used in choosing cases based on respondent dial mode.
    /// </summary>
    public enum ProntoDialerType
    {
        /// <summary>
        /// Scheduled callbacks are treated as normal cases to be dialed (i.e. any rule applicable for active cases would be applicable for scheduled callback cases also).
        /// </summary>
        automatic = 0,
        /// <summary>
        /// All cases in the system are considered for dialing and the case state is not consulted. i.e. A case can be just inactivated and it doesn't have to complete for it to move to the next pool.
        /// </summary>
        manual = 1,
        /// <summary>
        /// First, the standard algorithm for automatic is followed and if no cases are found, the cases are looked up using the manual rules.
        /// </summary>
        both = 2
    }
}
