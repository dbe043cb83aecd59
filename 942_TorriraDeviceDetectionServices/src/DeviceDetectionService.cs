/*
 * Resolves a request's user-agent header to an operating system, device and browser, asking the
 * shared cache first and running detection only on a miss. Detection takes the operating system
 * first, because the device fallback depends on its family, then the device, then the browser. The
 * new result is handed to the cache, which fills gaps with unknown placeholders and may persist
 * it. Operating systems and devices are chosen from repository entries whose regex matches, with
 * the lowest Priority value winning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;

using Evsano.API;
using Torrira.DeviceDetection.Core.Converter;
using Torrira.DeviceDetection.Core.Interfaces;
using Torrira.DeviceDetection.Core.Model;
using Device = Torrira.DeviceDetection.Core.Model.Device;

namespace Torrira.DeviceDetection.Services
{
public class DeviceDetectionService
{
	private IDeviceRepository deviceRepository;
	private DeviceRepositoryCache cache;

	/// <summary>
	/// The cache reads the same repository, so detection and cached lookups work from the same
	/// data.
	/// </summary>
	public DeviceDetectionService(IDeviceRepository repository)
	{
		this.deviceRepository = repository;
		this.cache = new DeviceRepositoryCache(repository);
	}

	public DeviceResult Detect(HttpRequestBase request)
	{
		// The raw header text is the cache key, so even a one-character difference counts as a new
		// user agent.
		CachedUserAgent result = cache.GetUserAgent(request.UserAgent);
		if (result == null)
		{
			result = DetectNewDevice(request);
		}

		return new DeviceResult(result.UserAgent, result.OperatingSystem, result.Device, result.Browser);
	}

	private CachedUserAgent DetectNewDevice(HttpRequestBase request)
	{
		var result = new CachedUserAgent(request.UserAgent);

		result.OperatingSystem = DetectOperatingSystem(request.UserAgent);
		// The detected operating system's name is converted to a DeviceOS value so the device step
		// can pick a generic fallback.
		result.Device = DetectDevice(request.UserAgent, OperatingSystemConverter.FromString(result.OperatingSystem.Name));
		result.Browser = DetectBrowser(request);

		this.cache.AddUserAgent(result);

		return result;
	}

	private Os DetectOperatingSystem(String userAgentString)
	{
		var matches = new List<Os>();

		foreach (var os in this.deviceRepository.GetOperatingSystems())
		{
			if (os.DetectionRegex.IsMatch(userAgentString))
			{
				matches.Add(os);
			}
		}

		// Lowest Priority value wins among all matches, and null is returned when nothing matches.
		return matches.OrderBy(d => d.Priority).FirstOrDefault();
	}

	private Device DetectDevice(String userAgentString, DeviceOS deviceOperatingSystem)
	{
		// Each device Id is used as a case-insensitive regex pattern against the user-agent
		// string.
		var device = this.deviceRepository.GetDevices()
			.Where(d => Regex.IsMatch(userAgentString, d.Id, RegexOptions.IgnoreCase))
			.OrderBy(d => d.Priority)
			.FirstOrDefault();

		// Only Windows and Mac families get a generic device; any other family keeps null, which
		// AddUserAgent later replaces with an UnknownDevice.
		if (device == null)
		{
			switch (deviceOperatingSystem)
			{
				case DeviceOS.Windows:
					device = cache.GetDevice("Generic Windows PC");
					break;
				case DeviceOS.Mac_OS:
				case DeviceOS.Mac_OS_X:
					device = cache.GetDevice("Generic Macintosh");
					break;
			}
		}

		return device;
	}

	private Browser DetectBrowser(HttpRequestBase request)
	{
		Browser result = new Browser();

		string ua = request.UserAgent.ToLower();
		// posVer points just past the last slash, so for "... edg/120.0" the version becomes
		// "120.0"; with no slash LastIndexOf gives -1 and posVer is 0, so the whole string is
		// taken.
		int posVer = ua.LastIndexOf("/") + 1;

		if (ua.Contains("edg/"))
		{
			result = new Browser
			{
				Name = "edge",
				Version = ua.Substring(posVer, ua.Length - posVer),
				Priority = 1
			};
		}
		else if (ua.Contains("opr/"))
		{
			result = new Browser
			{
				Name = "opera",
				Version = ua.Substring(posVer, ua.Length - posVer),
				Priority = 1
			};
		}
		else
		{
			// Browsers other than these two are taken from the request's ASP.NET browser
			// capabilities.
			result = new Browser
			{
				Name = request.Browser.Browser,
				Version = request.Browser.Version,
				Priority = 1
			};
		}

		return result;
	}
}
}
