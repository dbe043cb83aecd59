using System;

namespace Evsano.API.DTO.AdvancedAnalytics
{
	/// <summary>
	/// Wraps details about sentiment report object.
	/// </summary>
	public class SentimentReportDTO
	{
		public int SurveyId { get; set; }

		/// <summary>
		/// Correlates the report request.
		/// </summary>
		public Guid ReportGenerationRequestId { get; set; }
	}
}
