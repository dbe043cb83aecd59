/*
 * Sends validation failures to ValidationHandler.Current, which either throws a 400 or only logs
 * them, depending on the installed handler.
 */
using Evsano.WebAPI.Handlers;
using Newtonsoft.Json.Linq;
using System.Net;
using System.Web.Http.Controllers;

namespace Evsano.WebAPI.Filters {
    public class DeactivableValidationActionFilter : ValidationActionFilter {
        protected override void SendErrorResponse(HttpActionContext context, JObject errors) {
            ValidationHandler.Current.HandleError(context.Request, HttpStatusCode.BadRequest, errors);
        }
    }
}
