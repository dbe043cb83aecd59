/*
 * Chooses a device description for an HTTP request by asking a list of detection services in turn,
 * with a rough fallback built from ASP.NET's own browser data. GetDevice asks the services only
 * when the request carries a user agent. The first service that returns wins, a
 * DetectionFailedException moves on to the next one, and any other exception leaves GetDevice.
 * When there are no services, all of them fail or the user agent is empty,
 * GetDeviceUsingASPDetection answers instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Evsano.API;
using Evsano.API.Exceptions.DeviceDetection;

namespace Torrira.SurveyEngine.SessionStateManagement.DeviceDetection
{


    public class DetectionServices : IDeviceDetectionService
    {
        public List<IDeviceDetectionService> innerServices;

        public DetectionServices(IEnumerable<IDeviceDetectionService> services)
        {
            // ToList copies the sequence once, so the services are tried in the order given here.
            this.innerServices = services.ToList<IDeviceDetectionService>();
        }

        public Evsano.API.Device GetDevice(System.Web.HttpRequestBase request)
        {
            if (!string.IsNullOrEmpty(request.UserAgent))
            {
                foreach (var service in innerServices)
                {
                    try
                    {
                        return service.GetDevice(request);
                    }
                    catch (DetectionFailedException)
                    {
                        //try with the next one
                    }   
                }
            }
            return GetDeviceUsingASPDetection();
        }

        /// <summary>
        /// Reads HttpContext.Current, not the request passed to GetDevice, and returns
        /// Device.DefaultDevice when there is no current context.
        /// </summary>
        public virtual Evsano.API.Device GetDeviceUsingASPDetection()
        {
            //backup method. not much to trust here, but allows us to continue if the detection fails. (ie server not available)
            Evsano.API.Device deviceInfo = null;

            if (HttpContext.Current != null)
            {
                HttpRequest Request = HttpContext.Current.Request;
                // The checks run in order: a browser ASP.NET flags as mobile, then an "android"
                // user agent in any casing, otherwise a desktop whose OS is parsed from
                // Browser.Platform, falling back to Unknown.
                if (Request.Browser.IsMobileDevice)
                    deviceInfo = new Device(DeviceType.Smartphone, DeviceOS.Unknown, "Unknown", DeviceBrowserType.Unknown, Request.Browser.Version);
                else if (Request.UserAgent != null && Request.UserAgent.ToLowerInvariant().Contains("android"))
                    deviceInfo = new Device(DeviceType.Smartphone, DeviceOS.Android, "Unknown", DeviceBrowserType.Safari, Request.Browser.Version);
                else
                    deviceInfo = new Device(DeviceType.Desktop, Evsano.API.EnumHelper.SafeParse<DeviceOS>(Request.Browser.Platform, DeviceOS.Unknown), "Unknown", DeviceBrowserType.IE, Request.Browser.Version);
            }
            return deviceInfo ?? Evsano.API.Device.DefaultDevice;
        }
    }
}
