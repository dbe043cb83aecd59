using Torrira.Common.Logging;


namespace Torrira.Service
{
	/// <summary>
	/// A basic service implementation, implementing Startup()
	/// and Shutdown().
	/// </summary>
	public class BasicService : Torrira.Service.IService
	{
		/// <summary>
		/// This holds the name the broker registered the service under, which can be the backup
		/// name rather than the one requested.
		/// </summary>
		protected string name;

		public virtual void Startup(string name, IConfiguration configuration)
		{
			this.name = name;
			VxLogger.Instance.LogMessage("Starting Service " + name);
		}

		public virtual void Shutdown()
		{
			VxLogger.Instance.LogMessage("Stopping Service " + name);
		}
	}
}
