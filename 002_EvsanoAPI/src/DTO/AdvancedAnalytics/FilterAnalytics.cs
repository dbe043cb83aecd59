/*
 * Bundles one dashboard filter: custom filter id and name, sentiment type, an optional date range
 * kept both as nullable DateTime and as preformatted strings, an action string, and the response
 * filter as raw JSON and as a FilterDTO.
 */
using Evsano.API.Analyze.DTO;
using System;

namespace Evsano.API.DTO.AdvancedAnalytics
{
	/// <summary>
	/// stores the filter analytics details
	/// </summary>
	public class FilterAnalytics
	{
		#region Public Properties

		public int Id { get; set; }

		public int CustomFilterId { get; set; }

		public string CustomFilterName { get; set; }

		public string SentimentType { get; set; }

		public DateTime? FromDate { get; set; }

		public DateTime? ToDate { get; set; }

		public string FormattedFromDate { get; set; }

		public string FormattedToDate { get; set; }

		public string FilterAction { get; set; }

		public string ResponseFilterJSON { get; set; }

		public FilterDTO ResponseFilterDTO { get; set; }

		public FilterSettings FilterSettings { get; set; }

		#endregion Public Properties
	}
}
