/*
 * One slice of a sentiment chart: a category, its integer value and a colour.
 */
namespace Evsano.API.DTO.Dashboard
{
	/// <summary>
	/// stores the sentiment chart data
	/// </summary>
	public class SentimentChart
	{
		#region Public Constructors

		public SentimentChart()
		{ }

		/// <summary>
		/// Sets category and colour only; Value stays 0 until assigned, so a fresh slice counts
		/// nothing.
		/// </summary>
		public SentimentChart(string category, string color)
		{
			Category = category;
			Color = color;
		}

		#endregion Public Constructors

		#region Public Properties

		public string Category { get; set; }

		public int Value { get; set; }

		public string Color { get; set; }

		#endregion Public Properties
	}
}
