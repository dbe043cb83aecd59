/*
 * Holds one question's name, text and pre-rendered HTML content, which Razor outputs without
 * encoding.
 */
using System.Web.Mvc;

namespace A4Survey.Models.FreeSurvey
{
	public class ResultsQuestionModel
	{
		public string Name { get; set; }

		public string Text { get; set; }

		public MvcHtmlString Content { get; set; }

		public ResultsQuestionModel()
		{
		}
	}
}
