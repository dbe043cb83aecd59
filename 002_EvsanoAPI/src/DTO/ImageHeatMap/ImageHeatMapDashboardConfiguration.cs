namespace Evsano.API.DTO.ImageHeatMap
{
	/// <summary>
	/// Wraps all Image Heatmap Dashboard configurations.
	/// </summary>
	public class ImageHeatMapDashboardConfiguration
	{
		/// <summary>
		/// Same shape as the NPS configuration but for heatmaps.
		/// </summary>
		public int ConfigurationId { get; set; }

		public bool IsVisible { get; set; }

		public int UserId { get; set; }

		public int SurveyId { get; set; }

		public int VariableId { get; set; }
	}
}
