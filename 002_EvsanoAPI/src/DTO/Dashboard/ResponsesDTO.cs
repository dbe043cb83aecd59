/*
 * Carries one response's text and question name, keyed by respondent id plus matrix and mention
 * numbers.
 */
namespace Evsano.API.DTO.Dashboard
{
	public class ResponsesDTO
	{
		#region Public Properties

		public int ResponseMatrix { get; set; }

		public int RespondentId { get; set; }

		public int ResponseMention { get; set; }

		public string ResponseText { get; set; }

		public string QuestionName { get; set; }

		#endregion Public Properties
	}
}
