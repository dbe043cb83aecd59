/*
 * Holds theme editor view data: theme id, base URL, optional survey id and mode flags.
 */
namespace A4Survey.Models
{
    public class ThemeEditorModel
	{
		public int ThemeId { get; set; }
		public string ThemeEditorBaseUrl { get; set; }
		public int? SurveyId { get; set; }
		public bool CanModify { get; set; }
        public bool IsThemeEditorModEnabled { get; set; }
	}
}
