namespace CommandCenter.API.Enums
{
    /// <summary>
    /// Specifies the status of quota simulation run on project.
    /// </summary>
    public enum QuotaCalculationStatus
    {
        /// <summary>
        /// Running marks a calculation still in progress.
        /// </summary>
        Success = 0,
        Error = 1,
        Running = 2,
        NoStatus = 3
    };
}
