/*
 * Named constants: configuration key names for the monitoring bridge address, its request timeout
 * and link-down fault tolerance, plus defaults 3 and 30.
 */
namespace Torrira.CatiProxy.AudioMonitoring
{
	public class CatiConfig
	{
		public const int linkdowndefaultvalue    = 3;
		public const int requesttimeoutvalue     = 30;
		public const string MonitoringTorriraBridgeServerAddress = "MonitoringTorriraBridgeServerAddress";
		public const string MonitoringTorriraBridgeRequestTimeout = "MonitoringTorriraBridgeRequestTimeout";
		public const string Catilinkdownfaulttolerance="CatiLinkDownFaultTolerance";
		public CatiConfig()
		{
		}
	}
}
