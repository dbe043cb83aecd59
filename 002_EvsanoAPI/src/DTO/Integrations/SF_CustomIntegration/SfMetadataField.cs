using Newtonsoft.Json;

namespace Evsano.API.DTO.Integrations.SF_CustomIntegration
{
	/// <summary>
	/// This model represent the string content of Sobject's meta data and within that of meta data's fields, while calling Sobject describe service.
	/// </summary>
	public class SfMetadataField
	{
		#region Public Properties

		/// <summary>
		/// Only the field name is read from each metadata entry; other keys are ignored.
		/// </summary>
		[JsonProperty(PropertyName = "name")]
		public string Name { get; set; }

		#endregion
	}
}
