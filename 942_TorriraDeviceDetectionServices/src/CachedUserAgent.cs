/*
 * Holds one user-agent string with the device, operating system and browser detected or loaded for
 * it.
 */
using System;

using Torrira.DeviceDetection.Core.Model;

namespace Torrira.DeviceDetection.Services
{
public class CachedUserAgent
{
	public CachedUserAgent(string ua)
	{
		this.UserAgent = ua;
	}

	public string UserAgent { get; set; }

	public Device Device { get; set; }

	public Os OperatingSystem { get; set; }

	public Browser Browser { get; set; }
}
}
