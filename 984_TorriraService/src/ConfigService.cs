/*
 * Resolves and registers IConfigService instances through ServiceBroker.Instance, with Instance
 * fetching the one registered under the name "ConfigService" and casting it.
 */
namespace Torrira.Service
{
	public class ConfigService
	{
		public const string ServiceName = "ConfigService";

		public static IConfigService Instance
		{
			get { return (IConfigService)ServiceBroker.Instance.GetService(ServiceName); }
		}

		/// <summary>
		/// Passes the requested name together with ServiceName to GetService.
		/// </summary>
		public static IConfigService GetInstance(string _serviceName)
		{
			return (IConfigService)ServiceBroker.Instance.GetService(_serviceName, ServiceName);
		}

		public static void SetInstance(string _serviceName, IConfigService _service)
		{
			ServiceBroker.Instance.SetService(_serviceName, (IService)_service);
		}
	}
}
