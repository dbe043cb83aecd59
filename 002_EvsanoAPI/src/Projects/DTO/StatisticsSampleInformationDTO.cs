namespace Evsano.API.Projects.DTO
{
	/// <summary>
	/// Sample information DTO
	/// </summary>
	public class StatisticsSampleInformationDTO
    {
        /// <summary>
        /// Gets or sets the label.
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public int Value { get; set; }

        /// <summary>
        /// Gets or sets the value order.
        /// </summary>
        public int ValueOrder { get; set; }
    }
}
