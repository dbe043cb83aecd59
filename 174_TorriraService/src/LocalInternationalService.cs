using System;
using System.Text;
using System.Data;
using Torrira.Common.Logging;
using Torrira.Common.DataAccessLayer;
using Torrira.Resources.ResourceManager;

namespace Torrira.Service
{
	/// <summary>
	/// Implementation of the DefaultInternationalService where the ResourceManager connects directly to a local DB
	/// (as configured in the settings file.
	/// </summary>
	public class LocalInternationalService : DefaultInternationalService
	{
		/// <summary>
		/// Name of connection entry in configuration file which holds the database connection string
		/// </summary>
		private const string CONFIG_ENTRY_NAME = "localDB";

		/// <summary>
		/// Implement the startup process of the international Service.
		/// </summary>
		/// <param name="name">Name of the Service</param>
		/// <param name="configuration">Configuration to be used by the service.</param>
		public override void Startup(string name, IConfiguration configuration)
		{
			// Does not call base.Startup, so dateConversion stays null and the date methods are
			// unavailable in this variant.
			try
			{
				VxDbClient db = new VxDbClient();
				// A missing entry gives an empty connection string rather than an error.
				db.ConnectionString = configuration.GetString(CONFIG_ENTRY_NAME, "");

				_timeZones = null;
				_resManager = new ResourceManager(new object[] { db.ConnectionString });
			}
			catch (Exception e)
			{
				// Errors are logged and swallowed, so the service can come up without a resource
				// manager.
				VxLogger.Instance.LogError("LocalInternationalService failed to start up.", e);
			}
		}
	}
}
