/*
 * Before the action runs, wraps the response's output filter in a gzip or deflate compressor
 * chosen from the request's Accept-Encoding header, and sets Content-Encoding to match.
 */
using System.IO.Compression;
using System.Web;
using System.Web.Mvc;

namespace Torrira.S2.Filters
{
    /// <summary>
    /// Compresses the action's response with gzip, or deflate, when the browser accepts it.
    /// </summary>
    public class CompressAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            HttpRequestBase request = filterContext.HttpContext.Request;
            HttpResponseBase response = filterContext.HttpContext.Response;
            // The header is lowercased and matched by substring. gzip wins when both are listed:
            // "deflate, GZIP" gives gzip. With neither, or no header at all, the response is left
            // uncompressed.
            string acceptEncoding = (request.Headers["Accept-Encoding"] ?? string.Empty).ToLowerInvariant();

            if (acceptEncoding.Contains("gzip"))
            {
                response.AppendHeader("Content-Encoding", "gzip");
                response.Filter = new GZipStream(response.Filter, CompressionMode.Compress);
            }
            else if (acceptEncoding.Contains("deflate"))
            {
                response.AppendHeader("Content-Encoding", "deflate");
                response.Filter = new DeflateStream(response.Filter, CompressionMode.Compress);
            }

            base.OnActionExecuting(filterContext);
        }
    }
}
