namespace Evsano.API.DTO.AdvancedAnalytics
{
	/// <summary>
	/// Wraps Images related to sentiment report.
	/// </summary>
	public class SentimentReportImages
	{
		/// <summary>
		/// Rendered trend image bytes.
		/// </summary>
		public byte[] SentimentTrendImage { get; set; }
	}
}
