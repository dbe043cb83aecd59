/*
 * Holds three string values; a new instance has empty block and preview item, and survey item set
 * to "display".
 */
namespace Evsano.Model.ClientDatabase
{
	public class LookAndFeelResult
	{
		public LookAndFeelResult()
		{
			Block = "";
			PreviewItem = "";
			SurveyItem = "display";
		}

		public string Block { get; set; }
		public string PreviewItem { get; set; }
		public string SurveyItem { get; set; }
	}
}
