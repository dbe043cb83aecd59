namespace Evsano.API.Projects
{
    /// <summary>
    /// Status for the simulations
    /// </summary>
    public enum SimulationStatus
    {
        /// <summary>
        /// Success is 0, and NoStatus is 5.
        /// </summary>
        Success = 0,
        Error,
        Pending,
        Running,
        Aborted,
        NoStatus
    }
}
