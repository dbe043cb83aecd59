/*
 * Holds one client's integration record: user id, status and instance type as integers, instance
 * URL, auth code, access and refresh tokens, the latest API version string, and creation and
 * modification times.
 */
using System;

namespace Evsano.API.DTO.Integrations.SF_CustomIntegration
{
	/// <summary>
	/// This model represent the data mapped with <see cref="API.Model.Integrations.SF_CustomIntegration.SfIntegration"/> Entity.
	/// </summary>
	public class SfIntegrationInfo
	{
		public int ClientId { get; set; }

		public int UserId { get; set; }

		public int Status { get; set; }

		public string SFInstanceUrl { get; set; }

		public int SFInstanceType { get; set; }

		public string AuthCode { get; set; }

		public string AccessToken { get; set; }

		public string RefreshToken { get; set; }

		public string LatestApiVersion { get; set; }

		public DateTime CreatedOn { get; set; }

		public DateTime ModifiedOn { get; set; }
	}
}
