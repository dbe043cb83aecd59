using Newtonsoft.Json;

namespace Evsano.API.DTO.Integrations.SF_CustomIntegration
{
	/// <summary>
	/// This model represent the string content of Sobject's meta data , while calling Sobject describe service.
	/// </summary>
	public class SfMetadata
	{
		#region Public Properties

		/// <summary>
		/// Stays null if the response has no "fields" key.
		/// </summary>
		[JsonProperty(PropertyName = "fields")]
		public SfMetadataField[] Fields { get; set; }

		#endregion
	}
}
