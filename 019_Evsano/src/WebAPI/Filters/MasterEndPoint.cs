/*
 * Action filter that redirects requests with a 302 to the configured master URL, keeping the same
 * path and query. A request is left alone when its host is localhost or appears in the master URL,
 * either by its own name or by its DNS-resolved host name.
 */
using Evsano.Framework.Configuration;
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;

namespace Evsano.WebAPI.Filters {
    public class MasterEndPoint : ActionFilterAttribute {
        private static string API_MASTER_URL_KEY = "APIMaster_Url";

        public override void OnActionExecuting(HttpActionContext context) {
            var masterUri = ConfigManager.ApplicationConfig.GetString(API_MASTER_URL_KEY);

            // The slash is added so the check below compares against a consistent string.
            if (!masterUri.EndsWith("/")) {
                masterUri += "/";
            }

            string hostName = null;
            
            try{
                // A failed DNS lookup is swallowed and leaves hostName null, which counts as no
                // match.
                hostName = System.Net.Dns.GetHostEntry(context.Request.RequestUri.Host).HostName;
            } catch(Exception){}

            if (!context.Request.RequestUri.Host.Contains("localhost") && !masterUri.Contains(context.Request.RequestUri.Host))
            {
                if (string.IsNullOrWhiteSpace(hostName) || !masterUri.Contains(hostName))
                {
                    var queryString = context.Request.RequestUri.AbsolutePath + context.Request.RequestUri.Query;

                    // The master URL is used as a format string, so a {0} in it takes the request
                    // scheme. Its trailing slash is trimmed because the appended path begins with
                    // its own slash.
                    Uri loc = new Uri(string.Format(masterUri.TrimEnd('/'), context.Request.RequestUri.Scheme)+queryString);
                    var response = context.Request.CreateResponse(HttpStatusCode.Found);
                    response.Headers.Location = loc;
                    context.Response = response;
                }
            }

        }
    }
}
