/*
 * Holds one integer value with its display label, as a value and label pair.
 */
namespace Evsano.API.DTO.AdvancedAnalytics
{
	public class DashboardCustomFilterInfo
	{
		public int Value { get; set; }
		public string Label { get; set; }
	}
}
