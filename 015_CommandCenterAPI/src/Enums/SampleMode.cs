namespace CommandCenter.API.Enums
{
    /// <summary>
    /// Determines what type of sample mode the interview engine will be launched with
    /// </summary>
    public enum SampleMode
    {
        /// <summary>
        /// Starts at 1; 0 means no sample mode.
        /// </summary>
        UseSample = 1,
        Test = 2,
        NewRecord = 3
    }
}
