/*
 * Carries whether a dashboard exists, with its status, batch and topic-batch status strings, a
 * language detection flag and a result count.
 */
namespace Evsano.API.DTO.AdvancedAnalytics
{
	public class DashboardExist
	{
		#region Public Properties

		public string Status { get; set; }

		public bool IsDashboardExist { get; set; }

		public bool HasLanguageDetection { get; set; }

		public string BatchStatus { get; set; }

		public string TopicBatchStatus { get; set; }

		public int ResultCount { get; set; }

		#endregion Public Properties
	}
}
