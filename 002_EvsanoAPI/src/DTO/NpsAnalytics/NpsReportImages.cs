/*
 * Three images held as byte arrays: score, distribution and trend.
 */
namespace Evsano.API.DTO.NpsAnalytics
{
	public class NpsReportImages
	{
		public byte[] NpsScoreImage { get; set; }
		public byte[] NpsDistributionImage { get; set; }
		public byte[] NpsTrendImage { get; set; }
	}
}
