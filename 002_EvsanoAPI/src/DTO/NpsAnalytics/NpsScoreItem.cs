/*
 * One category with its integer value and display colour.
 */
namespace Evsano.API.DTO.NpsAnalytics
{
	public class NpsScoreItem
	{
		public string Category { get; set; }

		public int Value { get; set; }

		public string Color { get; set; }
	}
}
