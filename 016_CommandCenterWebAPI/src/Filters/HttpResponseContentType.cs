/*
 * Action filter attribute that stores a System.Type given to its constructor and adds no filter
 * behavior of its own.
 */
using System.Web.Http.Filters;

namespace CommandCenter.WebAPI.Filters
{
    public class HttpResponseContentType : ActionFilterAttribute
    {
        public HttpResponseContentType(System.Type contentType)
        {
            ContentType = contentType;
        }

        public System.Type ContentType { get; private set; }
    }
}
