/*
 * Looks up a client device by sending the request's user agent to a remote detection service,
 * using a Request built from a stored URL and timeout. GetDevice traces the call and passes the
 * user agent to the virtual GetDeviceByUserAgent. That method returns the device from the
 * service's response; if the call fails, it logs the failure and then throws
 * DetectionFailedException.
 */
using Evsano.API;
using Evsano.API.Exceptions.DeviceDetection;
using Evsano.Framework.Configuration;
using Newtonsoft.Json;
using System;
using System.Net;
using System.Web;
using Torrira.DeviceDetection.Core;
using Torrira.Diagnostic;

namespace Torrira.SurveyEngine.SessionStateManagement.DeviceDetection
{
    public class OnlineDeviceDetectionService : IDeviceDetectionService
    {
        private string serviceUrl;
        private int requestTimeOut;

        /// <summary>
        /// Reads the service URL and timeout from application config, falling back to built-in
        /// defaults; the timeout default here is 1500 ms.
        /// </summary>
        public OnlineDeviceDetectionService()
            : this(ConfigManager.ApplicationConfig.GetString("DeviceDetectionService_Url",
                    "http://mobile.devicedetect.example/dds/DDS"),
                ConfigManager.ApplicationConfig.GetInt("DeviceDetectionService_TimeOut", 1500))
        {
        }

        /// <summary>
        /// With only a URL, the timeout defaults to 5000 ms, not the config default of 1500.
        /// </summary>
        public OnlineDeviceDetectionService(string serviceUrl)
            : this(serviceUrl, 5000)
        {
        }
        public OnlineDeviceDetectionService(string serviceUrl, int requestTimeOut)
        {
            this.serviceUrl = serviceUrl;
            this.requestTimeOut = requestTimeOut;
        }

        public Device GetDevice(HttpRequestBase request)
        {
            Logger.Trace("OnlineDeviceDetectionService");
            var device = GetDeviceByUserAgent(request.UserAgent);
            Logger.Trace("Detected device", device);
            return device;
        }

        /// <summary>
        /// Detects device by user agent
        /// </summary>
        public virtual Device GetDeviceByUserAgent(string userAgent)
        {
            // ServiceName picks the remote operation that returns device properties for the given
            // user agent.
            var deviceRequest = new Request(serviceUrl, requestTimeOut)
            {
                ServiceName = "getDeviceProperties",
                UserAgent = userAgent
            };
            try
            {
                Response response = deviceRequest.GetResponse();
                Logger.Trace("GetDeviceByUserAgent response", response);
                return response.Device;
            }
            catch (WebException webEx)
            {
                // A timeout is only a warning that records the configured timeout; every other web
                // failure is logged as an error.
                if (webEx.Status == WebExceptionStatus.Timeout)
                {
                    Logger.Warning(string.Format("Detection Service Timeout Error with {0}ms of request timeout", requestTimeOut));
                }
                else
                {
                    Logger.Error(webEx, (string)null);
                }

            }
            catch (UnexpectedDetectionServiceResponseException unEx)
            {
                Logger.Error(unEx, "Unexpected response received from detection service.");
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Unexpected Error from Detection");
            }
            // Reached only after a catch block has run, because the try block returns on success;
            // each failure ends here, carrying the user agent.
            throw new DetectionFailedException(userAgent);

        }
    }
}
