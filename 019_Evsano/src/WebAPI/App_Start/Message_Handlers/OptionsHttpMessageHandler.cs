/*
 * Message handler that answers HTTP OPTIONS requests itself, using the API explorer to list the
 * methods that the routed controller supports; any other request passes down the pipeline
 * unchanged.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Description;

namespace Evsano.WebAPI.App_Start.Message_Handlers
{
    public class OptionsHttpMessageHandler : DelegatingHandler
    {
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request,
           System.Threading.CancellationToken cancellationToken)
        {
            // preflight CORS requests
            if (request.Method == HttpMethod.Options)
            {
                var apiExplorer = GlobalConfiguration.Configuration.Services.GetApiExplorer();
                // if different controllers are hosted on different routes, skip the ones that don't match
                string controllerRequested = request.GetRouteData().Values["controller"] as string;
                // Controller names are compared case-insensitively, and Distinct collapses actions
                // that share a verb, so two GET actions and one POST list GET and POST once each.
                var supportedMethods = apiExplorer
                    .ApiDescriptions
                    .Where(d => string.Equals(d.ActionDescriptor.ControllerDescriptor.ControllerName,
                        controllerRequested, StringComparison.OrdinalIgnoreCase))
                    .Select(d => d.HttpMethod.Method)
                    .Distinct();

                // When no described action belongs to the routed controller, including when the
                // route has no controller value, the answer is 404.
                if (!supportedMethods.Any())
                {
                    return Task.Factory.StartNew((() => request.CreateResponse(HttpStatusCode.NotFound)));
                }

                // The allowed-methods header is a comma-joined list with no spaces, and any origin
                // is permitted.
                return Task.Factory.StartNew(() => new HttpResponseMessage(HttpStatusCode.OK)
                {
                    Headers =
                    {
                        {"Access-Control-Allow-Origin", "*"},
                        {"Access-Control-Allow-Methods", string.Join(",", supportedMethods)}
                    }
                });
            }

            return base.SendAsync(request, cancellationToken);
        }

    }
}
