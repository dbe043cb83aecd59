namespace Evsano.API.DTO.NpsAnalytics
{
	/// <summary>
	/// Wraps all NPS Distribution data items.
	/// </summary>
	public class NpsDistributionData
	{
		/// <summary>
		/// Integer score label, with a bar count and colour.
		/// </summary>
		public int Label { get; set; }

		public int Count { get; set; }

		public string Color { get; set; }

		public string Type { get; set; }
	}
}
