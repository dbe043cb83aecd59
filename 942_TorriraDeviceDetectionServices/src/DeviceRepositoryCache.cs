/*
 * Lazily loads the repository's devices, operating systems, browsers and user agents into
 * dictionaries, each created once under double-checked locking on one shared sync object. Device,
 * operating-system and browser tables are filled into a local dictionary before the field is
 * assigned. The user-agent table is published empty and filled on a background task, resolving
 * each row through the other three tables. The userAgentLoading flag keeps AddUserAgent from
 * storing anything until that task finishes. Browser entries whose Version is "version" act as
 * templates from which concrete versions are created on demand.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Torrira.DeviceDetection.Core.Interfaces;
using Torrira.DeviceDetection.Core.Model;

namespace Torrira.DeviceDetection.Services
{
public class DeviceRepositoryCache
{
	/// <summary>
	/// Struct equality compares Name and Version by value, so a key built for a lookup matches one
	/// built at load time.
	/// </summary>
	private struct NameVersionKey
	{
		public string Name { get; set; }

		public string Version { get; set; }
	}

	private IDeviceRepository repository;

	private Dictionary<string, CachedUserAgent> userAgents;
	private Dictionary<string, Device> devices;
	private Dictionary<NameVersionKey, Os> operatingSystems;
	private Dictionary<NameVersionKey, Browser> browsers;

	/// <summary>
	/// Stays true until the background user-agent load completes; until then new user agents are
	/// neither cached nor saved.
	/// </summary>
	private bool userAgentLoading = true;

	private object sync = new object();

	public DeviceRepositoryCache(IDeviceRepository repository)
	{
		this.repository = repository;
	}

	public CachedUserAgent GetUserAgent(string requestHeader)
	{
		if (userAgents == null)
		{
			lock (sync)
			{
				if (userAgents == null)
				{
					userAgents = new Dictionary<string, CachedUserAgent>();

					// Lookups made before this task finishes may miss rows still being loaded, and
					// the caller then runs detection.
					Task.Factory.StartNew(() =>
					{
						foreach (var item in this.repository.GetUserAgents())
						{
							// Names that do not resolve in the other cached tables become Unknown
							// placeholders, so loaded entries never hold null parts.
							userAgents.Add(
								item.RequestHeader,
								new CachedUserAgent(item.RequestHeader)
								{
									OperatingSystem = this.GetOperatingSystem(item.OsName, item.OsVersion) ?? new UnknownOs(),
									Device = this.GetDevice(item.DeviceName) ?? new UnknownDevice(),
									Browser = this.GetBrowser(item.BrowserName, item.BrowserVersion) ?? new UnknownBrowser()
								});
						}

						userAgentLoading = false;
					});
				}
			}
		}

		CachedUserAgent result = null;
		userAgents.TryGetValue(requestHeader, out result);

		return result;
	}

	public Device GetDevice(string deviceId)
	{
		if (devices == null)
		{
			lock (sync)
			{
				if (devices == null)
				{
					// Filled before it is published, so a reader outside the lock never sees a
					// half-loaded table.
					var loaded = new Dictionary<string, Device>();

					foreach (var item in this.repository.GetDevices())
					{
						loaded.Add(item.Id, item);
					}

					devices = loaded;
				}
			}
		}

		Device result = null;
		devices.TryGetValue(deviceId, out result);

		return result;
	}

	public Os GetOperatingSystem(string name, string version)
	{
		if (operatingSystems == null)
		{
			lock (sync)
			{
				if (operatingSystems == null)
				{
					var loaded = new Dictionary<NameVersionKey, Os>();

					foreach (var item in this.repository.GetOperatingSystems())
					{
						// Dictionary.Add throws if two operating systems share the same name and
						// version pair.
						loaded.Add(new NameVersionKey { Name = item.Name, Version = item.Version }, item);
					}

					operatingSystems = loaded;
				}
			}
		}

		Os result = null;
		operatingSystems.TryGetValue(new NameVersionKey { Name = name, Version = version }, out result);

		return result;
	}

	public Browser GetBrowser(string name, string version)
	{
		if (browsers == null)
		{
			lock (sync)
			{
				if (browsers == null)
				{
					var loaded = new Dictionary<NameVersionKey, Browser>();

					foreach (var item in this.repository.GetBrowsers())
					{
						loaded.Add(new NameVersionKey { Name = item.Name, Version = item.Version }, item);
					}

					browsers = loaded;
				}
			}
		}

		Browser result = null;
		browsers.TryGetValue(new NameVersionKey { Name = name, Version = version }, out result);

		// An exact miss falls through to the template lookup, which may create and cache a new
		// entry.
		return result ?? GetDynamicVersionBrowser(name, version);
	}

	/// <summary>
	/// Given ("chrome", "120") with a cached ("chrome", "version") template, this adds and returns
	/// a ("chrome", "120") entry with Priority 1; without a template it returns null.
	/// </summary>
	private Browser GetDynamicVersionBrowser(string name, string version)
	{
		// does the key exist already in the cached list and is it a "dynamic version" browser?
		Browser result = null;
		browsers.TryGetValue(new NameVersionKey { Name = name, Version = "version" }, out result);

		if (result != null)
		{
			lock (sync)
			{
				// was added between try/lock
				if (!browsers.TryGetValue(new NameVersionKey { Name = name, Version = version }, out result))
				{
					result = new Browser { Name = name, Version = version, Priority = 1 };

					browsers.Add(new NameVersionKey { Name = name, Version = version }, result);
				}
			}
		}

		return result;
	}

	public void AddUserAgent(CachedUserAgent ua)
	{
		// Computed before the placeholders below replace nulls, so it records whether all three
		// parts were actually detected.
		bool dbSave = ua.Device != null && ua.Browser != null && ua.OperatingSystem != null;

		if (ua.Device == null)
		{
			ua.Device = new UnknownDevice();
		}

		if (ua.Browser == null)
		{
			ua.Browser = new UnknownBrowser();
		}

		if (ua.OperatingSystem == null)
		{
			ua.OperatingSystem = new UnknownOs();
		}

		if (!userAgentLoading)
		{
			lock (sync)
			{
				// Monitor locks are reentrant, so calling GetUserAgent here, which may lock sync
				// itself, does not deadlock; the check prevents a duplicate-key Add.
				if (this.GetUserAgent(ua.UserAgent) == null)
				{
					this.userAgents.Add(ua.UserAgent, ua);
					this.repository.AddUserAgent(ConvertFromCacheUserAgent(ua), dbSave);
				}
			}
		}
	}

	/// <summary>
	/// Flattens the cached entry into a repository row, storing the device by its Id and the others
	/// by name and version.
	/// </summary>
	private UserAgent ConvertFromCacheUserAgent(CachedUserAgent cached)
	{
		return new UserAgent
		{
			RequestHeader = cached.UserAgent,
			OsName = cached.OperatingSystem.Name,
			OsVersion = cached.OperatingSystem.Version,
			DeviceName = cached.Device.Id,
			BrowserName = cached.Browser.Name,
			BrowserVersion = cached.Browser.Version
		};
	}
}
}
