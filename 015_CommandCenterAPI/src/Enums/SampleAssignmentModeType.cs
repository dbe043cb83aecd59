namespace CommandCenter.API.Enums
{
    /// <summary>
    /// Determines if the respondent assignment is by MemberRole or by Group
    /// </summary>
    public enum SampleAssignmentModeType
    {
        /// <summary>
        /// Starts at 1; 0 means no mode chosen.
        /// </summary>
        Group = 1,
        Role = 2
    }
}
