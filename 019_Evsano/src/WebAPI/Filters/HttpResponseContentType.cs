/*
 * Attribute that carries a content Type for an action. It overrides no filter method, so it adds
 * only metadata.
 */
using System;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;

namespace Evsano.WebAPI.Filters
{
    public class HttpResponseContentType : ActionFilterAttribute
    {
        public HttpResponseContentType(Type contentType)
        {
            ContentType = contentType;
        }

        public Type ContentType { get; private set; }
    }

}
