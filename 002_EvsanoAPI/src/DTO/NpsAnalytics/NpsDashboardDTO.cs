/*
 * What one NPS dashboard view returns: score data, distribution chart items, trend data, the
 * filter in effect and the last update time as a string.
 */
using Evsano.API.Analyze;
using Evsano.API.DTO.AdvancedAnalytics;
using System.Collections.Generic;

namespace Evsano.API.DTO.NpsAnalytics
{
	public class NpsDashboardDTO
	{
		#region Public Properties

		public NpsScoreData NpsScore { get; set; }

		public List<NpsDistributionData> DistributionChartItems { get; set; }

		public NpsTrendData NpsTrendData { get; set; }

		public string LastUpdatedDateTime { get; set; }

		public FilterAnalytics FilterAnalytics { get; set; }

		#endregion
	}
}
