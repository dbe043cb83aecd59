/*
 * Configuration interface that adds GetConfig, which loads the settings into the configuration.
 */
namespace Torrira.Service
{
	public interface ISQLConfigService : IConfiguration
	{
		void GetConfig();
	}
}
