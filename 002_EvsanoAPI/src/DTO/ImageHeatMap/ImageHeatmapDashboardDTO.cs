/*
 * Heatmap response items together with the image URL and the heatmap data string.
 */
using System.Collections.Generic;

namespace Evsano.API.DTO.ImageHeatMap
{
	public class ImageHeatmapDashboardDTO
	{
		public List<HeatmapResponseItem> HeatmapResponseItemList { get; set; }

		public string ImageURL { get; set; }

		public string HeatMapBase64Data { get; set; }
	}
}
