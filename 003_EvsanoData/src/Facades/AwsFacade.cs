using Evsano.API.Interfaces.Facades;
using Evsano.Framework.Configuration;
using System.Collections.Generic;
using Torrira.Integrations.Amazon;
using Torrira.Integrations.Amazon.Interfaces;

namespace Evsano.Data.Facades
{
	/// <summary>
	/// The AWS regions offered for Amazon SES outgoing servers (read from the SDK through the
	/// Amazon integration) and the region used when a server names none ("AwsDefaultRegion" in the
	/// application settings).
	/// </summary>
	public class AwsFacade : IAwsFacade
	{
		private readonly IAwsService service;

		public AwsFacade() : this(new AwsService())
		{
		}

		public AwsFacade(IAwsService service)
		{
			this.service = service;
		}

		public IEnumerable<string> GetRegions()
		{
			return service.GetRegions();
		}

		public string GetDefaultRegion()
		{
			return ConfigManager.ApplicationConfig.GetString("AwsDefaultRegion", "us-east-1");
		}
	}
}
