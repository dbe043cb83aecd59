/*
 * Serialises the fields of a case to create through Newtonsoft, with JsonProperty names setting
 * the JSON field names. Most match the property, but Type is sent from CaseType, Subtype__c from
 * CaseSubType and Product__c from Platform, so renaming a property leaves the JSON unchanged.
 */
using Newtonsoft.Json;

namespace Evsano.API.DTO.Integrations.SF_CustomIntegration
{
	public class SfCaseCreationModel
	{
		[JsonProperty(PropertyName = "Subject")]
		public string Subject { get; set; }

		[JsonProperty(PropertyName = "AccountId")]
		public string AccountId { get; set; }

		[JsonProperty(PropertyName = "ContactId")]
		public string ContactId { get; set; }

		[JsonProperty(PropertyName = "Type")]
		public string CaseType { get; set; }

		[JsonProperty(PropertyName = "Subtype__c")]
		public string CaseSubType { get; set; }

		[JsonProperty(PropertyName = "RecordTypeId")]
		public string RecordTypeId { get; set; }

		[JsonProperty(PropertyName = "Product__c")]
		public string Platform { get; set; }

		[JsonProperty(PropertyName = "Priority")]
		public string Priority { get; set; }

		[JsonProperty(PropertyName = "Origin")]
		public string Origin { get; set; }
	}
}
