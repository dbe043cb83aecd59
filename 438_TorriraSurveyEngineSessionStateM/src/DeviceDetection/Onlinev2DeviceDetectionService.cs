/*
 * Gets a device description for a user agent from a remote detection service over HTTP. GetDevice
 * traces the call and hands the user agent to GetDeviceByUserAgent. That method POSTs a JSON body
 * with a single UserAgent field, reads a DeviceResult from an OK reply with Newtonsoft.Json and
 * copies its OS, browser and type fields onto a new Device. A timeout, another web error, an
 * unreadable reply or a non-OK status all end in DetectionFailedException, which DetectionServices
 * takes as the signal to try its next service. Exceptions are logged on the way.
 */
using System;
using System.IO;
using System.Net;
using Evsano.API;
using Evsano.API.Exceptions.DeviceDetection;
using Evsano.Framework.Configuration;
using System.Web;
using Newtonsoft.Json;
using Torrira.DeviceDetection.Core.Model;
using Device = Evsano.API.Device;
using Torrira.Diagnostic;

namespace Torrira.SurveyEngine.SessionStateManagement.DeviceDetection
{
    public class Onlinev2DeviceDetectionService : IDeviceDetectionService
    {
        private string serviceUrl;
        /// <summary>
        /// Milliseconds, handed straight to HttpWebRequest.Timeout.
        /// </summary>
        private int requestTimeOut;

        /// <summary>
        /// Reads the URL and timeout from application configuration, with a default timeout of 1500
        /// ms here; the one-argument constructor uses 5000 ms instead.
        /// </summary>
        public Onlinev2DeviceDetectionService()
            : this(ConfigManager.ApplicationConfig.GetString("DeviceDetectionService_Url", "http://mobile.detection.example/detect"),
            ConfigManager.ApplicationConfig.GetInt("DeviceDetectionService_TimeOut", 1500))
        {

        }

        public Onlinev2DeviceDetectionService(string serviceUrl) :
            this(serviceUrl, 5000)
        { }

        public Onlinev2DeviceDetectionService(string serviceUrl, int requestTimeOut)
        {
            this.serviceUrl = serviceUrl;
            this.requestTimeOut = requestTimeOut;
        }

        public Evsano.API.Device GetDevice(HttpRequestBase request)
        {
            Logger.Trace("Onlinev2DeviceDetectionService");
            var deviceResult = GetDeviceByUserAgent(request.UserAgent);
            Logger.Trace("Detected device", deviceResult);
            return deviceResult;
        }

        /// <summary>
        /// Virtual, so a subclass can replace the HTTP round trip while GetDevice keeps its
        /// tracing.
        /// </summary>
        public virtual Evsano.API.Device GetDeviceByUserAgent(string userAgent)
        {
            try
            {
                var webRequest = WebRequest.Create(serviceUrl) as HttpWebRequest;
                webRequest.Method = "POST";
                webRequest.ContentType = "application/json";
                webRequest.Timeout = requestTimeOut;
                // The body has to be written and the writer closed before GetResponse sends the
                // request.
                using (var streamWriter = new StreamWriter(webRequest.GetRequestStream()))
                {
                    streamWriter.Write(JsonConvert.SerializeObject(new { UserAgent = userAgent }));
                    streamWriter.Close();
                }

                WebResponse webResponse = webRequest.GetResponse();

                // An HTTP error status normally surfaces as a WebException from GetResponse. Any
                // other non-OK status skips parsing and reaches the final throw without a log
                // entry.
                if ((webResponse as HttpWebResponse).StatusCode == HttpStatusCode.OK)
                {
                    try
                    {
                        using (var sr = new StreamReader(webResponse.GetResponseStream()))
                        {
                            try
                            {
                                var deviceResult = JsonConvert.DeserializeObject<DeviceResult>(sr.ReadToEnd());
                                Logger.Trace("GetDeviceByUserAgent result", deviceResult);
                                return new Device() { OS = deviceResult.OsNameEnum, OSVersion = deviceResult.OsVersion, Browser = deviceResult.BrowserNameEnum, BrowserVersion = deviceResult.BrowserVersion, Type = deviceResult.DeviceType };
                            }
                            finally
                            {
                                sr.Close();
                            }
                        }
                    }
                    catch (ArgumentException e)
                    {
                        //it sure would be nice to know more about the exception...
                        Logger.Error(e, "GetDeviceByUserAgent ArgumentException");
                    }
                }
            }
            catch (WebException e)
            {
                // Timeouts are logged as warnings naming the configured milliseconds, e.g. "with
                // 1500ms of request timeout"; other web errors are logged as errors.
                if (e.Status == WebExceptionStatus.Timeout)
                {
                    Logger.Warning(string.Format("Detection Service Timeout Error with {0}ms of request timeout", this.requestTimeOut));
                }
                else
                {
                    Logger.Error(e, null);
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, "Unexpected Error from Detection");
            }

            // Reached after every caught exception and after a non-OK status; the exception
            // carries the user agent that could not be detected.
            throw new DetectionFailedException(userAgent);

        }
    }
}
