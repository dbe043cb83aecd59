/*
 * Maps the JSON body of an access-token response through Newtonsoft attributes, so snake_case
 * fields such as access_token and instance_url bind to PascalCase properties. Every field,
 * issued_at included, is read as a string, so no numeric or date parsing happens here.
 */
using Newtonsoft.Json;

namespace Evsano.API.DTO.Integrations.SF_CustomIntegration
{
	/// <summary>
	/// This model represent the string content of Access token from SF, while calling SF Auth service.
	/// </summary>
	public class SfAccessToken
	{
		#region Public Properties

		[JsonProperty(PropertyName = "access_token")]
		public string AccessToken { get; set; }

		[JsonProperty(PropertyName = "refresh_token")]
		public string RefreshToken { get; set; }

		[JsonProperty(PropertyName = "signature")]
		public string Signature { get; set; }

		[JsonProperty(PropertyName = "scope")]
		public string Scope { get; set; }

		/// <summary>
		/// The JSON name id_token binds to TokenId, while the separate id field binds to Id.
		/// </summary>
		[JsonProperty(PropertyName = "id_token")]
		public string TokenId { get; set; }

		[JsonProperty(PropertyName = "instance_url")]
		public string InstanceUrl { get; set; }

		[JsonProperty(PropertyName = "id")]
		public string Id { get; set; }

		[JsonProperty(PropertyName = "token_type")]
		public string TokenType { get; set; }

		[JsonProperty(PropertyName = "issued_at")]
		public string IssuedTimeStamp { get; set; }
		#endregion
	}
}
