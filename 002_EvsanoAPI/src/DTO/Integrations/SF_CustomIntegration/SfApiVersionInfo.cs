using Newtonsoft.Json;

namespace Evsano.API.DTO.Integrations.SF_CustomIntegration
{
	/// <summary>
	/// This model represent the each item in SF response, while calling SF versions service.
	/// </summary>
	public class SfApiVersionInfo
	{
		#region Public Properties
		/// <summary>
		/// Each API version entry in the list response maps to one instance.
		/// </summary>
		[JsonProperty(PropertyName = "label")]
		public string Label { get; set; }

		[JsonProperty(PropertyName = "url")]
		public string Url { get; set; }

		/// <summary>
		/// A string, so comparing versions here is textual, not numeric.
		/// </summary>
		[JsonProperty(PropertyName = "version")]
		public string Version { get; set; }

		#endregion
	}
}
