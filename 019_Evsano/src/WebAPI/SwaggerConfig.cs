/*
 * Sets up Swagger documentation and the Swagger UI for the Web API, and holds a static slot for a
 * validation handler. Register creates a versioned API explorer and emits one Swagger document per
 * API version it reports, served under "V{apiVersion}/swagger/docs". Operations are grouped into
 * tags by the first segment of their relative path through GroupBy.
 * AuthorizationSecurityObjectOperationsFilter attaches the "Authorization" API-key scheme declared
 * in the same setup to every operation. The UI is themed with stylesheets and a script embedded in
 * this assembly.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web.Http;
using System.Web.Http.Description;
using Swagger.Net.Application;
using Evsano.WebAPI.Filters;
using Evsano.WebAPI.App_Start;
using Evsano.WebAPI.App_Start.Filters;
using Swagger.Net;
using Swagger.Net.XmlComments;
using Microsoft.Web.Http.Description;
using System.Net.Http.Headers;

namespace Evsano.WebAPI
{
    /// <summary>
    /// Static holder for one IValidationHandler shared by the whole application; Current is null
    /// until Initialize runs, and a later Initialize call replaces the handler for every caller.
    /// </summary>
    public static class ValidationHandler
    {
        private static IValidationHandler current;

        public static void Initialize(IValidationHandler handler)
        {
            current = handler;
        }

        public static IValidationHandler Current
        {
            get { return current; }
        }
    }
}

namespace Evsano.WebAPI
{
    public class SwaggerConfig
    {
        public static void Register()
        {
            var thisAssembly = typeof(SwaggerConfig).Assembly;

            //Register the VersionedApiExplorer
            var apiExplorer = GlobalConfiguration.Configuration.AddVersionedApiExplorer();
            
            // The version callback captures the explorer created above, so each version it lists
            // becomes one Swagger document; the {apiVersion} placeholder in the route chooses
            // which document is served.
            GlobalConfiguration.Configuration
                .EnableSwagger("V{apiVersion}/swagger/docs", c =>
                {
                    // An action belongs to a document only when its explorer group name equals
                    // that document's version name exactly.
                    c.MultipleApiVersions((apiDesc, version) => apiDesc.GetGroupName() == version,                        
                        vc =>
                        {
                            foreach (var apiVersionDescription in apiExplorer.ApiDescriptions)
                            {
                                string description = "The Acuity Survey Web API exposes core functionality of our software so that it can be integrated to an external system." +
                                    "<br/><br/>To use the Web API it must be enabled for your account and you need the \"API Access Key\" of an active user with the  \"API Access\" permission." +
                                    "<br/>You can find the \"API Access Key\" of a user under the \"Security\" section of the \"Setup/Users & Permissions/Users/View|Edit\" window." +
                                    "<br/><br/><strong>Each request must be authenticated using the Authorization HTTP header with the authorization method \"Client\" and a valid \"API Access Key\".<br/>The Authorization HTTP header is formatted per HTTP authentication standards and have the format \"Authorization: Client [API Access Key].\"</strong>" +
                                    "<br /><br/>For a POST request you need to specify the Content - Type of your data using the Content-Type header." +
                                    "<br/>For each request you need to specify the Content-Type of the returned data using the Accept header." +
                                    "<br/>We currently support the \"application/json\" and \"Content-Type:text/xml\" formats.";

                                // The description is rebuilt on each pass of the loop, so the
                                // deprecation note lands only on the versions the explorer marks
                                // deprecated.
                                if (apiVersionDescription.IsDeprecated)
                                {
                                    description += "<br/><br/><span class=\"error\">This version is deprecated.</span>";
                                }

                                // The version name is the key that the group-name test above
                                // compares against; the second argument is only the display title
                                // built from the ApiVersion.
                                vc.Version(apiVersionDescription.Name, string.Format("Acuity.WebAPI {0}", apiVersionDescription.ApiVersion))
                                .Description(description);
                            }
                        });

                    c.AllowCachingSwaggerDoc();
                    c.PrettyPrint();
                    // Declares the Authorization header as an API-key scheme;
                    // AuthorizationSecurityObjectOperationsFilter refers to it by the same name,
                    // so the two strings must stay equal.
                    c.ApiKey("Authorization", "header", "API Key Authentication. Example: <strong>Client [API Access Key]</strong>");
                    //enable CORS support
                    c.AccessControlAllowOrigin("*");
                    c.GroupActionsBy(apiDesc => GroupBy(apiDesc));
                    // XML documentation comments are included only when the file is present in
                    // App_Data under the application's base directory.
                    if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "App_Data/WebAPI.XML"))
                        c.IncludeXmlComments(AppDomain.CurrentDomain.BaseDirectory + "App_Data/WebAPI.XML");
                    c.IgnoreIsSpecifiedMembers();
                    c.DescribeAllEnumsAsStrings(false);
                    c.OperationFilter<AuthorizeSecurityRoleFilter>();
                    c.OperationFilter<RemoveCancellationTokenParametersOperationFilter>();
                    c.OperationFilter<RemoveIgnoredParametersOperationFilter>();
                    c.OperationFilter<ResponseHeaderFilter>();
                    c.OperationFilter<ResponseContentTypeOperationFilter>();
                    c.DocumentFilter<ApplyDocumentVendorExtensions>();
                    // When several actions share a path and method, the first description is kept
                    // and the rest are left out of the document.
                    c.ResolveConflictingActions(apiDescriptions => apiDescriptions.First());
                    c.OperationFilter<AuthorizationSecurityObjectOperationsFilter>();
                })
                .EnableSwaggerUi(c =>
                {
                    c.DocumentTitle("Evsano WebAPI");
                    c.CssTheme("theme-material-css");
                    // Each resource is looked up by manifest name in this assembly, so the files
                    // must be compiled as embedded resources under exactly these names.
                    c.InjectStylesheet(thisAssembly, "Evsano.WebAPI.Content.SiteEmbedded.css", "screen", true);
                    c.InjectStylesheet(thisAssembly, "Evsano.WebAPI.favicon.ico", "all' rel='icon", false);
                    c.InjectJavaScript(thisAssembly, "Evsano.WebAPI.Scripts.ScriptEmbedded.js", true);

                    c.ShowExtensions(true);
                    c.DisableValidator();
                    c.UImaxDisplayedTags(100);
                    c.UIfilter("null");
                });
            
        }

        /// <summary>
        /// The tag is the relative path up to the first '/', or else up to the first '?',
        /// title-cased with the current thread culture. Example: "surveys/{id}" gives "Surveys",
        /// "users?active=true" gives "Users", and "ping" is kept whole as "Ping"; an empty path
        /// gives an empty tag.
        /// </summary>
        private static string GroupBy(ApiDescription apiDesc)
        {
            string controllerName = "";
            if (apiDesc.RelativePath.IndexOf('/') > -1)
            {
                controllerName = apiDesc.RelativePath.Substring(0, apiDesc.RelativePath.IndexOf('/'));
            }
            else if ((apiDesc.RelativePath.IndexOf('/') ==-1) && apiDesc.RelativePath.IndexOf('?') > -1)
            {
                controllerName = apiDesc.RelativePath.Substring(0, apiDesc.RelativePath.IndexOf('?'));
            }
            else
            {
                controllerName = apiDesc.RelativePath;
            }
            return System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(controllerName); }

        
        /// <summary>
        /// Case-insensitive substring test against the route template, e.g. a target of "V2"
        /// matches the template "api/v2/surveys".
        /// </summary>
        public static bool ResolveVersionSupportByRouteConstraint(ApiDescription apiDesc, string targetApiVersion)
        {
            return apiDesc.Route.RouteTemplate.ToLower().Contains(targetApiVersion.ToLower());
        }

       private class ApplyDocumentVendorExtensions : IDocumentFilter
        {
                public void Apply(SwaggerDocument swaggerDoc, SchemaRegistry schemaRegistry, IApiExplorer apiExplorer)
            {
            }
        }

        /// <summary>
        /// Gives every operation one security requirement naming the Authorization scheme with an
        /// empty scope list, the form used to reference an API-key scheme; a null parameter list
        /// becomes an empty list, and an existing one is left as it is.
        /// </summary>
        public class AuthorizationSecurityObjectOperationsFilter : IOperationFilter
        {
            public AuthorizationSecurityObjectOperationsFilter()
            {
                Name = "Authorization";
            }
            public string Name { get; private set; }
            public string Schema { get; private set; }

            public void Apply(Operation operation, SchemaRegistry schemaRegistry, ApiDescription apiDescription)
            {
                if (operation.parameters == null)
                {
                    operation.parameters = new System.Collections.Generic.List<Parameter>();
                }
                var security = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.IEnumerable<string>>();
                security.Add(Name, new System.Collections.Generic.List<string>());
                operation.security = new System.Collections.Generic.IDictionary<string, System.Collections.Generic.IEnumerable<string>>[] { security };
                }
            }

        private class ApplySchemaVendorExtensions : ISchemaFilter
        {
            public void Apply(Schema schema, SchemaRegistry schemaRegistry, Type type)
            {
                if (schema.properties != null)
                {
                    foreach (var property in schema.properties)                         
                    {
                        switch (property.Value.format)
                        {
                            case "int32":
                                property.Value.example = 123;
                                break;
                            case "double":
                                property.Value.example = 9858.216;
                                break;
                        }
                    }
                }
            }
        }
    }
}
