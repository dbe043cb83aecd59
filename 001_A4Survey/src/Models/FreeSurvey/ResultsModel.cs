/*
 * Groups a survey name, its summary info and per-question result models for display in one view.
 */
using System.Collections.Generic;
using Evsano.Data.Analyze;

namespace A4Survey.Models.FreeSurvey
{
	public class ResultsModel
	{
		public string SurveyName { get; set; }

		public SummaryInfo Summary { get; set; }

		public IEnumerable<ResultsQuestionModel> Questions { get; set; }

		public ResultsModel()
		{
		}
	}
}
