using System.Collections.Generic;

namespace Evsano.API.DTO.NpsAnalytics
{
	/// <summary>
	/// Wraps data related to nps Trend.
	/// </summary>
	public class NpsTrendData
	{
		public List<NpsTrendItem> NpsTrendItemList { get; set; }
	}
}
