/*
 * One sentiment's count for a single day, with year, month and day kept separately.
 */
namespace Evsano.API.DTO.Dashboard
{
	public class SentimentTrendRawData
	{
		public int Year { get; set; }

		public int Month { get; set; }

		public int Day { get; set; }

		public string Sentiment { get; set; }

		public int SentimentCount { get; set; }
	}
}
