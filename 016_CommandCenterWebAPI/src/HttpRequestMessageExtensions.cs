using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;

namespace CommandCenter.WebAPI
{//Re-use the old code from Web Api 1 in order not to loose functionality
 //https://stackoverflow.com/questions/18352779/webapi-create-querystring-from-an-httpresponsemessage-request
    public static class HttpRequestMessageExtensions
    {
        /// <summary>
        /// Get the request's query string into a name value pair collection
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public static Dictionary<string, string> GetQueryStrings(this HttpRequestMessage request)
        {
            // A key repeated in the query string makes ToDictionary throw, because keys are
            // compared ignoring case.
            return request.GetQueryNameValuePairs()
                .ToDictionary(kv => kv.Key, kv => kv.Value, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Get a query string value corresponding to a key
        /// </summary>
        /// <param name="request"></param>
        /// <param name="key"></param>    
        /// <returns></returns>
        public static string GetQueryString(this HttpRequestMessage request, string key)
        {
            var queryStrings = request.GetQueryNameValuePairs();
            if (queryStrings == null)
                return null;

            // Key matching ignores case, and the first match wins. When there is no match, the
            // default pair has a null Value.
            var match = queryStrings.FirstOrDefault(kv => String.Compare(kv.Key, key, true) == 0);
            // An empty value is treated the same as an absent key.
            if (String.IsNullOrEmpty(match.Value))
                return null;

            return match.Value;
        }


        /// <summary>
        /// Gets the value of a header given it's key
        /// </summary>
        /// <param name="request"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetHeader(this HttpRequestMessage request, string key)
        {
            IEnumerable<string> keys = null;
            if (!request.Headers.TryGetValues(key, out keys))
                return null;

            // Only the first value of a repeated header is returned.
            return keys.First();
        }

        public static string GetCookie(this HttpRequestMessage request, string cookieName)
        {
            CookieHeaderValue cookie = request.Headers.GetCookies(cookieName).FirstOrDefault();

            // Each CookieHeaderValue can hold several cookies, so the named one is picked out of
            // it.
            return cookie != null ? cookie[cookieName].Value : null;
        }
    }
}
