/*
 * Request for an NPS report: survey, NPS question variable and description, feedback questions and
 * topic filter as strings, and a generation request Guid.
 */
using System;

namespace Evsano.API.DTO.NpsAnalytics
{
	public class NpsReportDTO
	{
		public int SurveyId { get; set; }

		public string SurveyName { get; set; }

		public int NpsQnVariableId { get; set; }

		public string NpsQnVariableName { get; set; }

		public string NpsQnDesc { get; set; }

		public string NpsFeedbackQuestionsStringContent { get; set; }

		public Guid ReportGenerationRequestId { get; set; }

		public string TopicsFilter { get; set; }
	}
}
