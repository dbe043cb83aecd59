/*
 * Serialises a custom object record via Newtonsoft, where JsonProperty names, mostly camelCase
 * with a __c suffix, decide the JSON field names. Every value is a string, numeric ones such as
 * NpsScore, SurveyId and RespondentId included, so callers format them first; CaseId goes out as
 * Case__c.
 */
using Newtonsoft.Json;

namespace Evsano.API.DTO.Integrations.SF_CustomIntegration
{
	public class SfVxRpsCustObjCreationModel
	{
		[JsonProperty(PropertyName = "Name")]
		public string Name { get; set; }

		[JsonProperty(PropertyName = "lastName__c")]
		public string LastName { get; set; }

		[JsonProperty(PropertyName = "surveyName__c")]
		public string SurveyName { get; set; }

		[JsonProperty(PropertyName = "surveyQuestion__c")]
		public string SurveyQuestion { get; set; }

		[JsonProperty(PropertyName = "npsScore__c")]
		public string NpsScore { get; set; }

		[JsonProperty(PropertyName = "surveyQuestionComments__c")]
		public string SurveyQuestionComments { get; set; }

		[JsonProperty(PropertyName = "surveyId__c")]
		public string SurveyId { get; set; }

		[JsonProperty(PropertyName = "respondentId__c")]
		public string RespondentId { get; set; }

		[JsonProperty(PropertyName = "Case__c")]
		public string CaseId { get; set; }

	}
}
