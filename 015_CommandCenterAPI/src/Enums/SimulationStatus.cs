namespace CommandCenter.API.Enums
{
    /// <summary>
    /// Specifies the status of quota simulation run on project.
    /// </summary>
    public enum SimulationStatus
    {
        /// <summary>
        /// Differs from QuotaCalculationStatus, which has no Pending and no Aborted.
        /// </summary>
        Success = 0,
        Error = 1,
        Pending = 2,
        Running = 3,
        Aborted = 4,
        NoStatus = 5,
    }
}
