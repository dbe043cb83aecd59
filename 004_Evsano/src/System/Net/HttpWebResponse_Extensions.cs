/*
 * Reads the whole response body as text and closes the response in a finally block, so it is
 * released even when reading throws; in that case the exception propagates and nothing is
 * returned.
 */
using System.IO;

namespace System.Net
{
    public static class HttpWebResponse_Extensions
    {
        public static string GetResponseContent(this HttpWebResponse response)
        {
            string result = null;
            try
            {
                using (var stream = response.GetResponseStream())
                using (var reader = new StreamReader(stream))
                {
                    result = reader.ReadToEnd();
                }
            }
            finally
            {
                response.Close();
            }

            return result;
        }
    }
}
