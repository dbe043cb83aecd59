/*
 * Translates devices between the internal `Device`, built through its constructor, and the web API
 * definition, whose type, OS and browser are nullable. Missing values on the API side become their
 * default (zero) values.
 */
using Evsano.API;
using System;

namespace Evsano.WebAPI.Converters
{
    public static class DeviceConverter
    {
        public static Device Convert(Evsano.API.WebAPI.Definition.Device device)
        {
            // `GetValueOrDefault` turns a null type, OS or browser into its zero value, while the
            // version strings pass through as they are, null included.
            return new Device(
                device.Type.GetValueOrDefault(),
                device.OS.GetValueOrDefault(),
                device.OSVersion,
                device.Browser.GetValueOrDefault(),
                device.BrowserVersion
                );
        }

        public static Evsano.API.WebAPI.Definition.Device Convert(Device device)
        {
            return new Evsano.API.WebAPI.Definition.Device()
            {
                Type = device.Type,
                OS = device.OS,
                OSVersion = device.OSVersion,
                Browser = device.Browser,
                BrowserVersion = device.BrowserVersion
            };
        }
    }
}
