/*
 * One respondent's heatmap answer value and comments, keyed also by matrix and mention numbers.
 */
namespace Evsano.API.DTO.ImageHeatMap
{
	public class HeatmapResponseItem
	{
		public int RespondentId { get; set; }

		public int Matrix { get; set; }

		public int Mention { get; set; }

		public string Value { get; set; }

		public string Comments { get; set; }
	}
}
