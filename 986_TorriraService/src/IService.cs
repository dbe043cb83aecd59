namespace Torrira.Service
{
	/// <summary>
	/// Service Configuration interface
	/// </summary>
	public interface IService
	{

		/// <summary>
		/// The broker calls this once per instance, after caching it, with the service's subset
		/// configuration.
		/// </summary>
		void Startup(string name, IConfiguration configuration);

		void Shutdown();

	}
}
