/*
 * Configuration interface that adds Invalidate for reloading the settings.
 */
namespace Torrira.Service
{
	public interface IConfigService : IConfiguration
	{
		void Invalidate();
	}
}
