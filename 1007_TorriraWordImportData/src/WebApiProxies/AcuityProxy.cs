/*
 * Sends JSON POST requests with HttpWebRequest and returns the response body as text.
 * ExecutePostRequest builds the request, serialises the optional payload with Json.NET into UTF-8
 * bytes, writes it as the body, and then reads the whole response. The helpers must run in that
 * order, because the body has to be written before GetResponse is called.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;

namespace Torrira.WordImport.Data.WebApiProxies
{
    public class AcuityProxy
    {
        protected HttpWebRequest CreateRequest(string url, string method, string authorization, string contentType)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = method;
            request.ContentType = contentType;
            // Ten minutes equals 600000 milliseconds.
            request.Timeout = (int)TimeSpan.FromMinutes(10).TotalMilliseconds;

            // A null or blank value sends no Authorization header at all.
            if (!string.IsNullOrWhiteSpace(authorization))
            {
                request.Headers["Authorization"] = authorization;
            }

            return request;
        }

        protected void AddRequestContent(HttpWebRequest request, byte[] data)
        {
            // ContentLength must be set before the request stream is opened; it counts bytes, so
            // multi-byte UTF-8 text is measured correctly.
            request.ContentLength = data.Length;
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(data, 0, data.Length);
            }
        }

        protected string GetResponseContent(HttpWebRequest request)
        {
            var response = string.Empty;

            // GetResponse throws WebException for non-success HTTP status codes.
            using (Stream stream = ((HttpWebResponse)request.GetResponse()).GetResponseStream())
            {
                using (StreamReader reader = new StreamReader(stream))
                {
                    response = reader.ReadToEnd();
                }
            }

            return response;
        }

        public string ExecutePostRequest(string route, string authorization, object data = null)
        {
            var result = string.Empty;

            try
            {
                var request = CreateRequest(route, "POST", authorization, "application/json");

                // With null data, no body is written.
                if (data != null)
                {
                    var sData = JsonConvert.SerializeObject(data);
                    AddRequestContent(request, Encoding.UTF8.GetBytes(sData));
                }

                result = GetResponseContent(request);
            }
            catch (WebException)
            {
                throw;
            }

            return result;
        }
    }
}
