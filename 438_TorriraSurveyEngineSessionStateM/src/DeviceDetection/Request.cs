/*
 * Builds the JSON request for a detection service and sends it. The serialized object carries a
 * service name, the user agent and a fixed list of five property names. GetResponse POSTs it to
 * serviceUrl with the configured timeout and passes a 200 reply with content type
 * "application/json;charset=UTF-8" to Response.FromJson. Any other reply, or a body the parser
 * rejects with ArgumentException, ends in UnexpectedDetectionServiceResponseException. Errors
 * raised by the web calls themselves propagate to the caller.
 */
using System;
using System.IO;
using System.Net;
using System.Runtime.Serialization;
using Evsano.Utilities;

namespace Torrira.SurveyEngine.SessionStateManagement.DeviceDetection
{
    [DataContract]
    internal class Request
    {
        #region Json serializable properties

        private string serviceUrl;
        private int requestTimeOut;


        /// <summary>
        /// These names match the keys ResponseJavascriptConverter reads from the reply's
        /// "properties" object.
        /// </summary>
        private string[] propertyList = new string[] { "device_type", "os_name_enum", "os_version", "browser_name_enum", "browser_version" };


        public Request(string serviceUrl, int requestTimeOut)
        {
            this.serviceUrl = serviceUrl;
            this.requestTimeOut = requestTimeOut;
        }

        [DataMember(Name = "serviceName")]
        public string ServiceName
        {
            get;
            set;
        }

        [DataMember(Name = "userAgent")]
        public string UserAgent
        {
            get;
            set;
        }

        /// <summary>
        /// Read-only, so the same five names go out with every request.
        /// </summary>
        [DataMember(Name = "propertyList")]
        public string[] PropertyList
        {
            get
            {
                return propertyList;
            }
        }
        #endregion

        public Response GetResponse()
        {
            string requestJson = Serialization.ToJSON(this);
            
            var webRequest = WebRequest.Create(serviceUrl) as HttpWebRequest;
            webRequest.Method = "POST";
            webRequest.ContentLength = requestJson.Length;
            webRequest.Timeout = requestTimeOut;
            
            using (var streamWriter = new StreamWriter(webRequest.GetRequestStream()))
            {
                streamWriter.Write(requestJson);
                streamWriter.Close();
            }

            WebResponse webResponse = webRequest.GetResponse();

            // The content type is compared as an exact string, so any other spelling or casing of
            // it counts as an unexpected reply.
            if ((webResponse as HttpWebResponse).StatusCode == HttpStatusCode.OK && webResponse.ContentType == "application/json;charset=UTF-8")
            {
                try
                {
                    using (var sr = new StreamReader(webResponse.GetResponseStream()))
                    {
                        try
                        {
                            // Parse errors other than ArgumentException, such as a missing key,
                            // are not caught here and leave GetResponse as they are.
                            return Response.FromJson(sr.ReadToEnd());
                        }
                        finally
                        {
                            sr.Close();
                        }
                    }
                }
                catch (ArgumentException)
                { }
            }
            //if detection service version changes - this probably will not work
            //The service creates an extra level of hierarchy with our response readme and properties, 
            //and since we are not doing a reverse mapping between the response properties and the C# Device class, 
            //this may pose a problem.

            throw new UnexpectedDetectionServiceResponseException();
        }
    }
}
