/*
 * Plain data holder pairing a dialog type with the survey's language list, one chosen language and
 * a language-detection flag.
 */
namespace Evsano.API.DTO.AdvancedAnalytics
{
	public class DashboardConfirmDialog
	{
		#region Public Properties

		public string Type { get; set; }

		public string[] SurveyLanguages { get; set; }

		public string Language { get; set; }

		public bool HasLanguageDetect { get; set; }

		#endregion Public Properties
	}
}
