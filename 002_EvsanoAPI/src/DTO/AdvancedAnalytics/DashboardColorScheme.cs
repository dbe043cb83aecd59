namespace Evsano.API.DTO.AdvancedAnalytics
{
	/// <summary>
	/// stores the dashboard color scheme details
	/// </summary>
	public class DashboardColorScheme
	{
		#region Public Properties

		/// <summary>
		/// Colour for each sentiment category.
		/// </summary>
		public string PositiveColor { get; set; }

		public string NegativeColor { get; set; }

		public string NeutralColor { get; set; }

		#endregion Public Properties
	}
}
