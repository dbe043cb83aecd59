/*
 * One day's optional response value and count, with year, month and day kept separately.
 */
namespace Evsano.API.DTO.NpsAnalytics
{
	public class NpsTrendRawData
	{
		public int Year { get; set; }

		public int Month { get; set; }

		public int Day { get; set; }

		public int? ResponseContent { get; set; }

		public int? ResponseCount { get; set; }
	}
}
