namespace Evsano.API.DTO.NpsAnalytics
{
	/// <summary>
	/// Wraps all NPS Dashboard configurations.
	/// </summary>
	public class NPSDashboardConfiguration
	{
		/// <summary>
		/// Stores per-user visibility of a dashboard for one survey variable.
		/// </summary>
		public int ConfigurationId { get; set; }

		public bool IsVisible { get; set; }

		public int UserId { get; set; }

		public int SurveyId { get; set; }

		public int VariableId { get; set; }
	}
}
