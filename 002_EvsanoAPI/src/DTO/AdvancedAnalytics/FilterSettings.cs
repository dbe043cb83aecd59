/*
 * Two boolean date presets and a response filter string.
 */
namespace Evsano.API.DTO.AdvancedAnalytics
{
	public class FilterSettings
	{
		public bool IsSelectionToday { get; set; }

		public bool IsSelectionThisMonth { get; set; }

		public string ResponseFilter { get; set; }
	}
}
