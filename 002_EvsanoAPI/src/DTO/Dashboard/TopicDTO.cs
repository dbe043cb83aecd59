/*
 * One topic of a response variable in a survey: id, name, keywords string and integer positive,
 * negative and neutral counts.
 */
namespace Evsano.API.DTO.Dashboard
{
	public class TopicDTO
	{
		#region Public Properties

		public int TopicId { get; set; }

		public string TopicName { get; set; }

		public int Positive { get; set; }

		public int Negative { get; set; }

		public int Neutral { get; set; }

		public int ResponseVariableId { get; set; }

		public string TopicsKeywords { get; set; }

		public int SurveyId { get; set; }

		#endregion Public Properties
	}
}
