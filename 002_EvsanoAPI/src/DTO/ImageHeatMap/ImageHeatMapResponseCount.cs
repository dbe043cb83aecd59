/*
 * Two counts: new updates and new responses.
 */
namespace Evsano.API.DTO.ImageHeatMap
{
	public class ImageHeatMapResponseCount
	{
		public int NewUpdatesCount { get; set; }

		public int NewResponsesCount { get; set; }
	}
}
