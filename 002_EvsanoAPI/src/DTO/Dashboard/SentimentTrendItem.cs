/*
 * One trend point: a date string, positive, neutral and negative counts as integers, and their
 * percentages as preformatted strings.
 */
namespace Evsano.API.DTO.Dashboard
{
	public class SentimentTrendItem
	{
		#region Public Properties

		public string Date { get; set; }

		public string PositivePercentage { get; set; }

		public string NeutralPercentage { get; set; }

		public string NegativePercentage { get; set; }

		public int PositiveCount { get; set; }

		public int NeutralCount { get; set; }

		public int NegativeCount { get; set; }

		#endregion Public Properties
	}
}
