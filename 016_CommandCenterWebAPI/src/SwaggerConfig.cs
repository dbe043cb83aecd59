/*
 * Publishes the API's Swagger document and interactive UI through Swagger.Net. Register configures
 * the document: API key security on the Authorization header, operations grouped by controller
 * namespace, and XML comments from App_Data when present. An operation filter marks every
 * operation as needing the key. The UI gets an embedded stylesheet and script from this assembly.
 * GroupByNamespace and AuthorizationSecurityObjectOperationsFilter are the pieces Register wires
 * in.
 */
using System.Web.Http;
using Newtonsoft.Json.Linq;

using Swagger.Net.Application;
using System.Reflection;
using System.IO;
using System;
using System.Collections.Generic;
using System.Web.Http.Description;
using System.Linq;
using Swagger.Net;
using Newtonsoft.Json;

namespace CommandCenter.WebAPI
{
    public class SwaggerConfig
    {
        public static void Register()
        {
            var thisAssembly = typeof(SwaggerConfig).Assembly;

            GlobalConfiguration.Configuration
                .EnableSwagger(c =>
                    {
                        c.SingleApiVersion("v1", "CommandCenter.WebAPI")
                            .Description("The Command Center Web API exposes core functionality of our software so that it can be integrated to an external system.<br/><br/>To use the Web API it must be enabled for your account and you need the \"API Access Key\" of an active user with the  \"API Access\" permission.<br/>You can find the \"API Access Key\" of a user under the \"Security\" section of the \"Setup/Users & Permissions/Users/View|Edit\" window.<br/>Each request must be authenticated using the Authorization HTTP header with the authorization method \"Client\" and a valid \"API Access Key\".<br/><br/>For a POST request you need to specify the Content - Type of your data using the Content-Type header.<br/>For each request you need to specify the Content-Type of the returned data using the Accept header.<br/>We currently support the \"application/json\" and \"Content-Type:text/xml\" formats.");
                        // not gonna use versions
                        c.PrettyPrint();
                        // AuthorizationSecurityObjectOperationsFilter refers to this scheme by the
                        // name "Authorization", so the two names must stay equal.
                        c.ApiKey("Authorization", "header", "API Key Authentication", null);
                        // mainly for testing, remove to only accept request coming from the swagger page.
                        c.AccessControlAllowOrigin("*");
                        // group the action priority on controller first, instead of by actionName
                        c.GroupActionsBy(apiDesc =>
                        {
                            return GroupByNamespace(apiDesc);
                        });
                        // add xml comments to the doc json
                        if (System.IO.File.Exists(AppDomain.CurrentDomain.BaseDirectory + @"App_Data/WebAPI.XML"))
                        {
                            c.IncludeXmlComments(AppDomain.CurrentDomain.BaseDirectory + @"App_Data/WebAPI.XML");
                        }

                        // Full type names as schema ids keep same-named types from different
                        // namespaces apart.
                        c.UseFullTypeNameInSchemaIds();
                        c.IgnoreIsSpecifiedMembers();
                        c.DescribeAllEnumsAsStrings(false);

                        // Add extra fields support
                        //https://github.com/domaindrivendev/Swashbuckle/issues/362
                        c.DocumentFilter<ApplyDocumentVendorExtensions>();
                        // When several actions share a path and method, the first description is
                        // kept and the rest are dropped.
                        c.ResolveConflictingActions(apiDescriptions => apiDescriptions.First());
                        c.OperationFilter<AuthorizationSecurityObjectOperationsFilter>();                        
                    })
                .EnableSwaggerUi(c =>
                {
                    c.DocumentTitle("CommandCenter WebAPI");
                    c.CssTheme("theme-material-css");
                    // These resource names must match resources embedded in this assembly.
                    c.InjectStylesheet(thisAssembly, "CommandCenter.WebAPI.Content.SiteEmbedded.css", "screen", true);
                    c.InjectJavaScript(thisAssembly, "CommandCenter.WebAPI.Scripts.ScriptEmbedded.js", true);
                    c.ShowExtensions(true);
                    c.DisableValidator();                    
                    c.UImaxDisplayedTags(100);
                    c.UIfilter("null");
                });
        }

        /// <summary>
        /// CommandCenter.WebAPI.Controllers.Surveys yields Surveys. Split gives two parts only when
        /// the prefix occurs once. A controller directly in CommandCenter.WebAPI.Controllers keeps
        /// its full namespace as the group.
        /// </summary>
        private static string GroupByNamespace(ApiDescription apiDesc)
        {
            string gropuName = apiDesc.ActionDescriptor.ControllerDescriptor.ControllerType.Namespace;
            var names = gropuName.Split(new string[] { "CommandCenter.WebAPI.Controllers." }, StringSplitOptions.None);
            if (names.Length == 2)
                return names[1];
            return gropuName;
        }

        /// <summary>
        /// Takes the text before the first '/', else before the first '?', else the whole path, and
        /// title-cases it with the current culture. For example, "surveys/{id}" becomes "Surveys".
        /// </summary>
        private static string GroupBy(ApiDescription apiDesc)
        {
            string gropuName = "";
            if (apiDesc.RelativePath.IndexOf('/') > -1)
            {
                gropuName = apiDesc.RelativePath.Substring(0, apiDesc.RelativePath.IndexOf('/'));
            }
            else if (apiDesc.RelativePath.IndexOf('/') == -1 && apiDesc.RelativePath.IndexOf('?') > -1)
            {
                gropuName = apiDesc.RelativePath.Substring(0, apiDesc.RelativePath.IndexOf('?'));
            }
            else
                gropuName = apiDesc.RelativePath;

            return System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(gropuName);
        }


        /// <summary>
        /// Determines if an action should be included in the Swagger docs based on the API Version
        /// the action supports and the version of the Swagger Doc that is being
        /// requested.
        /// </summary>
        public static Boolean ResolveVersionSupportByRouteConstraint(ApiDescription apiDesc, string targetApiVersion)
        {
            // The check is a case-insensitive substring test, so target "v1" also matches a
            // template containing "v10".
            return apiDesc.Route.RouteTemplate.ToLower().Contains(targetApiVersion.ToLower());
        }

        private class ApplyDocumentVendorExtensions : IDocumentFilter
        {
            /// <summary>
            /// Returns without changing the document or the registry.
            /// </summary>
            public void Apply(SwaggerDocument swaggerDoc, SchemaRegistry schemaRegistry, IApiExplorer apiExplorer)
            {
            }
        }

        /// <summary>
        /// Registered through OperationFilter in Register, so it applies to every operation.
        /// </summary>
        public class AuthorizationSecurityObjectOperationsFilter : IOperationFilter
        {
            public string Name { get; private set; }
            public string Schema { get; private set; }

            public AuthorizationSecurityObjectOperationsFilter()
            {
                Name = "Authorization";
            }

            public void Apply(Operation operation, SchemaRegistry schemaRegistry, ApiDescription apiDescription)
            {
                // The security array replaces any requirement set earlier on the operation. Its
                // single entry names the Authorization scheme with an empty scope list.
                if (operation.parameters == null)
                {
                    operation.parameters = new List<Parameter>();
                }

                var requiredScopes = new Dictionary<string, IEnumerable<string>>();
                requiredScopes.Add(Name, new List<string>());

                operation.security = new IDictionary<string, IEnumerable<string>>[] { requiredScopes };
            }
        }

        private class ApplySchemaVendorExtensions : ISchemaFilter
        {
            /// <summary>
            /// Gives int32 properties the example 123 and double properties 9858.216, leaving other
            /// formats alone. Each property value must cast to BaseSchema.
            /// </summary>
            public void Apply(Schema schema, SchemaRegistry schemaRegistry, Type type)
            {
                if (schema.properties != null)
                {
                    foreach (var property in schema.properties)
                    {
                        var bSchema = (Swagger.Net.BaseSchema)property.Value;
                        switch (bSchema.format)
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
