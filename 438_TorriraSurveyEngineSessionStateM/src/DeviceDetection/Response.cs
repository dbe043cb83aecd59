/*
 * Turns the detection service's JSON reply into a result code and a Device. FromJson registers
 * ResponseJavascriptConverter, so JavaScriptSerializer hands the whole reply, as a dictionary, to
 * the converter's Deserialize. Deserialize reads "resultCode" and the "properties" object and maps
 * the five properties Request asks for onto a Device. An empty properties object yields the
 * default device. UnexpectedDetectionServiceResponseException is what Request.GetResponse throws
 * when a reply cannot be used.
 */
using System;
using System.Net;
using System.Web.Script.Serialization;
using Evsano.API;
using Evsano.API.Exceptions;
using Evsano.Utilities;

namespace Torrira.SurveyEngine.SessionStateManagement.DeviceDetection
{
    internal class Response
    {
        /// <summary>
        /// These hold the same key strings that Deserialize reads as literals below.
        /// </summary>
        public const string PROJECTY_DEVICE_TYPE = "device_type";
        public const string PROPERTY_OS_NAME = "os_name_enum";
        public const string PROPERTY_OS_VERSION = "os_version";
        public const string PROPERTY_BROWSER_NAME = "browser_name_enum";
        public const string PROPERTY_BROWSER_VERSION = "browser_version";

        public int ResultCode
        {
            get;
            set;
        }

        public Device Device
        {
            get;
            set;
        }

        public HttpStatusCode StatusCode
        {
            // The raw code is cast straight to the enum, e.g. 200 gives HttpStatusCode.OK; a code
            // with no named member still yields a numeric enum value.
            get { return (HttpStatusCode)this.ResultCode; }
        }

        internal static Response FromJson(string responseJson)
        {
            var ser = new JavaScriptSerializer();
            // Because SupportedTypes lists Response, Deserialize<Response> goes through the
            // converter instead of default property binding.
            ser.RegisterConverters(new[] {new ResponseJavascriptConverter()});
            return ser.Deserialize<Response>(responseJson);
        }
    }

    public class ResponseJavascriptConverter : JavaScriptConverter
    {
        public override object Deserialize(System.Collections.Generic.IDictionary<string, object> dictionary, System.Type type, JavaScriptSerializer serializer)
        {
            var response = new Response();

            // A missing "resultCode" key throws, and the unboxing cast needs the number to have
            // been read as an int.
            response.ResultCode = (int)dictionary["resultCode"];

            System.Collections.Generic.Dictionary<string, object> properties = dictionary["properties"] as System.Collections.Generic.Dictionary<string, object>;
            // "properties" must be a JSON object. An empty object yields Device.DefaultDevice.
            // Enum values that do not parse fall back to Unknown.
            if (properties.Count > 0)
            {
                // Once properties is non-empty, all five keys must be present and hold strings or
                // null, or this throws. The device type first loses its "TYPE_" prefix before
                // parsing, e.g. "TYPE_TABLET" becomes "TABLET".
                var d = new Device(Evsano.API.EnumHelper.SafeParse<DeviceType>(FormatDeviceType((string)properties["device_type"]), DeviceType.Unknown, true),
                                Evsano.API.EnumHelper.SafeParse<DeviceOS>((string)properties["os_name_enum"], DeviceOS.Unknown, true),
                                                    (string)properties["os_version"],
                                                    Evsano.API.EnumHelper.SafeParse<DeviceBrowserType>((string)properties["browser_name_enum"], DeviceBrowserType.Unknown, true),
                                                    (string)properties["browser_version"]);
                                        
                response.Device = d;
            }
            else
            {
                response.Device = Device.DefaultDevice;
            }

            return response;
        }

        /// <summary>
        /// Removes every "TYPE_" occurrence, not only a leading one; null and empty input come back
        /// unchanged.
        /// </summary>
        private string FormatDeviceType(string javaServiceEnumFormat){
            if(!string.IsNullOrEmpty(javaServiceEnumFormat))
            {
                javaServiceEnumFormat = javaServiceEnumFormat.Replace("TYPE_", "");
            }
            return javaServiceEnumFormat;
           
        }

        public override System.Collections.Generic.IDictionary<string, object> Serialize(object obj, JavaScriptSerializer serializer)
        {
            // Anything other than a Response serializes to an empty dictionary.
            var response = obj as Response;
            if (response != null)
            {
                return new System.Collections.Generic.Dictionary<string, object> { {"Response", response} };
            }
            else
            {
                return new System.Collections.Generic.Dictionary<string, object>();
            }
        }

        public override System.Collections.Generic.IEnumerable<Type> SupportedTypes
        {
            get {
                // Tells the serializer which types are routed through this converter.
                return new System.Type[] { typeof(Response), typeof(Device) };
            }
        }
    }

    /// <summary>
    /// Carries no message or data; the type alone marks the failure.
    /// </summary>
    public class UnexpectedDetectionServiceResponseException : Exception
    {
    }
}
