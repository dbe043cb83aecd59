/*
 * Turns on API versioning: clients pick a version with the Accept-Version header, and controller
 * versions come from a namespace-based convention.
 */
using Evsano.WebAPI.App_Start.Conventions;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Description;
using Microsoft.Web.Http.Versioning;

namespace Evsano.WebAPI.App_Start.Message_Handlers
{
    public class WebApiVersioningConfig
    {
        public static void Register(HttpConfiguration config)
        {
            config.AddApiVersioning(versioning =>
            {
                // With AssumeDefaultVersionWhenUnspecified, a request without the header goes to
                // the lowest version the controller implements. ReportApiVersions adds the
                // supported versions to response headers.
                versioning.ApiVersionSelector = new LowestImplementedApiVersionSelector(versioning);
                versioning.AssumeDefaultVersionWhenUnspecified = true;
                versioning.ReportApiVersions = true;
                versioning.Conventions.Add(new CustomNamespaceVersioningConvention());
                versioning.ApiVersionReader = new HeaderApiVersionReader("Accept-Version");
            });
        }
    }
}
