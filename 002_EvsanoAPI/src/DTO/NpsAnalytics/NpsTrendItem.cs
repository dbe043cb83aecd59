namespace Evsano.API.DTO.NpsAnalytics
{
	/// <summary>
	/// Model to return the combined score
	/// </summary>
	public class NpsTrendItem
	{
		/// <summary>
		/// Date kept as formatted text.
		/// </summary>
		public string Date { get; set; }

		public int ResponsesCount { get; set; }

		public int NpsScore { get; set; }
	}
}
