/*
 * Creates, caches and starts services named in configuration, as a process-wide singleton.
 * Instance builds the broker from the "services" application configuration section unless
 * Initialize has set one first. GetService returns a cached service, or instantiates the class
 * named under "<name>.type", caches it and calls Startup with that key's configuration subset.
 * ShutdownServices stops each cached service and empties the cache.
 */
using System;
using System.Reflection;
using System.Collections;
using System.Configuration;

using Torrira.Common.Logging;

namespace Torrira.Service
{
	/// <summary>
	/// implements a broker to make services available, using a configuration file.
	/// </summary>
	public class ServiceBroker
	{
		private static object _syncObject = new object();
		private static volatile ServiceBroker _instance = null;
		private const string TypeSuffix = ".type";

		private IConfiguration _configuration;
		/// <summary>
		/// Keyed by service name; GetService holds the SyncRoot lock while reading and adding.
		/// </summary>
		private Hashtable _services = new Hashtable();

		private ServiceBroker(IConfiguration configuration)
		{
			_configuration = configuration;
		}

		public void SetService(string name, IService service)
		{
			// Remember this to enable unit testing
			_services[name] = service;

			IConfiguration serviceConfiguration = _configuration.Subset(name);
			// Startup receives only the keys under this name with the prefix removed, so
			// Logger.level arrives as level.
			service.Startup(name, serviceConfiguration);
		}

		public IService GetService(string _name)
		{
			return GetService(_name, "");
		}

		public IService GetService(string name, string _backupName)
		{
			lock (_services.SyncRoot)
			{
				// Find by key
				string serviceKey = name;
				if (_services.ContainsKey(serviceKey))
				{
					return (IService)_services[serviceKey];
				}

				//else check and see if there is a backup type
				string typekey = serviceKey + TypeSuffix;
				bool typeFound = _configuration.ContainsKey(typekey);

				// The backup name is tried only when the primary name has no type key and the
				// backup is non-empty.
				if (!typeFound && (_backupName != null) && (_backupName != ""))
				{
					serviceKey = _backupName;

					// Find by key
					if (_services.ContainsKey(serviceKey))
					{
						return (IService)_services[serviceKey];
					}

					typekey = serviceKey + TypeSuffix;
					typeFound = _configuration.ContainsKey(typekey);
				}

				//else no type so throw exception
				if (!typeFound)
				{
					throw new InvalidOperationException("No implementation type specified for service '" + name + "'");
				}

				string className = _configuration.GetString(typekey);

				// Type.GetType needs an assembly-qualified name unless the type is in the calling
				// assembly or mscorlib.
				Type t = Type.GetType(className);
				if (t == null)
				{
					throw new InvalidOperationException("Implementation class '" + className + "' not found for service '" + name + "'");
				}

				// Use the default constructor
				IService service = (IService)t.GetConstructor(new Type[] { }).Invoke(new object[] { });
				// Cached under the key that matched, so a service resolved through the backup name
				// is stored under the backup name.
				_services.Add(serviceKey, service);

				IConfiguration serviceConfiguration = _configuration.Subset(serviceKey);
				service.Startup(serviceKey, serviceConfiguration);

				return service;
			}
		}

		public void ShutdownServices()
		{
			VxLogger.Instance.LogMessage("Shutting Down Services");

			foreach (string key in _services.Keys)
			{
				// Every key here is already cached, so GetService only returns the existing
				// instance.
				GetService(key).Shutdown();
			}

			_services.Clear();

		}

		public static void Initialize(IConfiguration configuration)
		{
			_instance = new ServiceBroker(configuration);
		}

		public static ServiceBroker Instance
		{
			get
			{
				if (_instance == null)
				{
					lock (_syncObject)
					{
						if (_instance == null)
						{
							// Second null check inside the lock lets only one thread build the
							// broker; the volatile field makes the result visible to other
							// threads.
							_instance = new ServiceBroker((IConfiguration)ConfigurationManager.GetSection("services"));
						}
					}
				}

				return _instance;
			}
		}

	}
}
