using System.Collections.Generic;

namespace Evsano.API.DTO.NpsAnalytics
{
	/// <summary>
	/// Wraps data related to Nps Score items.
	/// </summary>
	public class NpsScoreData
	{
		public int NpsScore { get; set; }

		/// <summary>
		/// One entry per category with its colour.
		/// </summary>
		public List<NpsScoreItem> NpsScoreItemsList { get; set; }

		public int TotalResponses { get; set; }
	}
}
