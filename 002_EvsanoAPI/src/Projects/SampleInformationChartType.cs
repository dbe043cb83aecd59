namespace Evsano.API.Projects
{
    /// <summary>
    /// Indicates the diagram to be created for sample information
    /// </summary>
    public enum SampleInformationChartType
    {
        /// <summary>
        /// SampleDistribution is 0.
        /// </summary>
        SampleDistribution = 0,
        SampleAvailability
    }
}
