/*
 * Carries preview, take and results URLs and an HTML snippet to a view, with a flag to hide the
 * snippet.
 */
namespace A4Survey.Models.FreeSurvey
{
	public class ActivateModel
	{
		public string PreviewUrl { get; set; }

		public string TakeUrl { get; set; }

		public string ResultsUrl { get; set; }

		public string HtmlSnippet { get; set; }

		public bool HideCodeSnippet { get; set; }

		public ActivateModel()
		{
		}
	}
}
