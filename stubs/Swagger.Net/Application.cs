// Stand-in for Swagger-Net (not served): the set-up the Command Center (016) and Evsano (019) Web APIs'
// SwaggerConfig.Register calls, written from those callers. EnableSwagger maps the document route
// (swagger/docs/{apiVersion}, or the template given) as a plain Web API route with its own handler: it
// builds a Swagger 2.0 document from Web API's IApiExplorer (one path per route template, an operation
// per method with its path, query and body parameters and its response, the types' schemas, the API key
// security definition, the version's title and description), runs the operation filters on each
// operation and the document filters on the whole. Honoured: SingleApiVersion and MultipleApiVersions
// (each version's actions chosen by the caller's resolver; the versions are asked for when a document is
// first requested), PrettyPrint, ApiKey, AccessControlAllowOrigin (the header on the document),
// GroupActionsBy (the operations' tags; by default the controller), ResolveConflictingActions (by default
// the first action), AllowCachingSwaggerDoc, UseFullTypeNameInSchemaIds, IgnoreIsSpecifiedMembers,
// DescribeAllEnumsAsStrings, IncludeXmlComments (an action's summary from its method's comment).
// EnableSwaggerUi maps swagger/ui/{*assetPath}: "index" (or nothing) is a plain HTML page under the
// DocumentTitle that links each document and shows the first one; no Swagger UI assets are bundled, so
// the page's look options (CssTheme, InjectStylesheet, InjectJavaScript, ShowExtensions,
// DisableValidator, UImaxDisplayedTags, UIfilter) are kept and have no effect; other assets answer 404.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Description;
using System.Web.Http.Routing;
using Newtonsoft.Json;
using Swagger.Net.XmlComments;

namespace Swagger.Net.Application
{
    public static class HttpConfigurationExtensions
    {
        public static SwaggerEnabledConfiguration EnableSwagger(this HttpConfiguration httpConfig, Action<SwaggerDocsConfig> configure = null)
        {
            return EnableSwagger(httpConfig, "swagger/docs/{apiVersion}", configure);
        }

        public static SwaggerEnabledConfiguration EnableSwagger(this HttpConfiguration httpConfig, string routeTemplate, Action<SwaggerDocsConfig> configure = null)
        {
            var config = new SwaggerDocsConfig();
            configure?.Invoke(config);
            httpConfig.Routes.MapHttpRoute("swagger_docs", routeTemplate, null, new { apiVersion = ".+" }, new SwaggerDocsHandler(config));
            return new SwaggerEnabledConfiguration(httpConfig, config, routeTemplate);
        }
    }

    public class SwaggerEnabledConfiguration
    {
        private readonly HttpConfiguration httpConfig;
        private readonly SwaggerDocsConfig docsConfig;
        private readonly string docsRouteTemplate;

        internal SwaggerEnabledConfiguration(HttpConfiguration httpConfig, SwaggerDocsConfig docsConfig, string docsRouteTemplate)
        {
            this.httpConfig = httpConfig;
            this.docsConfig = docsConfig;
            this.docsRouteTemplate = docsRouteTemplate;
        }

        public void EnableSwaggerUi(Action<SwaggerUiConfig> configure = null)
        {
            var config = new SwaggerUiConfig();
            configure?.Invoke(config);
            httpConfig.Routes.MapHttpRoute("swagger_ui", "swagger/ui/{*assetPath}", null, null, new SwaggerUiHandler(config, docsConfig, docsRouteTemplate));
        }
    }

    public class InfoBuilder
    {
        internal readonly Info Info;

        internal InfoBuilder(string version, string title)
        {
            Info = new Info { version = version, title = title };
        }

        public InfoBuilder Description(string description)
        {
            Info.description = description;
            return this;
        }
    }

    public class VersionInfoBuilder
    {
        internal readonly List<InfoBuilder> Versions = new List<InfoBuilder>();

        public InfoBuilder Version(string version, string title)
        {
            var info = new InfoBuilder(version, title);
            Versions.Add(info);
            return info;
        }
    }

    public class SwaggerDocsConfig
    {
        /// <summary>
        /// No version is documented until SingleApiVersion or MultipleApiVersions is called, so
        /// every document request gives 404 here; the library's configuration starts with a single
        /// version "v1" already declared.
        /// </summary>
        private Func<IEnumerable<InfoBuilder>> versions = () => Enumerable.Empty<InfoBuilder>();
        internal Func<ApiDescription, string, bool> VersionSupport = (apiDesc, version) => true;
        internal bool Indented, CacheDocuments, FullTypeNameIds, IgnoreIsSpecified, EnumsAsStrings, CamelCaseEnums;
        internal SecurityScheme ApiKeyScheme;
        internal string AllowedOrigin;
        internal Func<ApiDescription, string> GroupBy = apiDesc => apiDesc.ActionDescriptor.ControllerDescriptor.ControllerName;
        /// <summary>
        /// A route and method shared by several actions goes to the first action here; the library
        /// has no default resolver and fails the document with an error naming the conflicting
        /// actions.
        /// </summary>
        internal Func<IEnumerable<ApiDescription>, ApiDescription> ConflictResolver = apiDescs => apiDescs.First();
        internal XmlCommentsReader Comments;
        internal readonly List<IOperationFilter> OperationFilters = new List<IOperationFilter>();
        internal readonly List<IDocumentFilter> DocumentFilters = new List<IDocumentFilter>();

        /// <summary>The version's title and description, or null for a version that is not documented.</summary>
        internal Info VersionInfo(string version) => versions().FirstOrDefault(v => v.Info.version == version)?.Info;

        internal IEnumerable<string> VersionNames => versions().Select(v => v.Info.version);

        public InfoBuilder SingleApiVersion(string version, string title)
        {
            var info = new InfoBuilder(version, title);
            versions = () => new[] { info };
            return info;
        }

        public void MultipleApiVersions(Func<ApiDescription, string, bool> versionSupportResolver, Action<VersionInfoBuilder> configure)
        {
            VersionSupport = versionSupportResolver;
            var built = new Lazy<List<InfoBuilder>>(() =>
            {
                var builder = new VersionInfoBuilder();
                configure(builder);
                return builder.Versions;
            });
            versions = () => built.Value;
        }

        public void PrettyPrint() => Indented = true;
        public void AllowCachingSwaggerDoc() => CacheDocuments = true;
        public void AccessControlAllowOrigin(string origin) => AllowedOrigin = origin;
        public void UseFullTypeNameInSchemaIds() => FullTypeNameIds = true;
        public void IgnoreIsSpecifiedMembers() => IgnoreIsSpecified = true;
        public void GroupActionsBy(Func<ApiDescription, string> keySelector) => GroupBy = keySelector;
        public void ResolveConflictingActions(Func<IEnumerable<ApiDescription>, ApiDescription> resolver) => ConflictResolver = resolver;
        /// <summary>
        /// Only methods' summaries are read here; the library's XML comments also supply remarks,
        /// parameter and response descriptions, and the descriptions of types and their properties
        /// in the schemas.
        /// </summary>
        public void IncludeXmlComments(string xmlCommentsPath) => Comments = new XmlCommentsReader(xmlCommentsPath);

        public void DescribeAllEnumsAsStrings(bool camelCase = false)
        {
            EnumsAsStrings = true;
            CamelCaseEnums = camelCase;
        }

        /// <summary>The key the requests carry, declared as the document's security definition under its name.</summary>
        public void ApiKey(string name, string @in, string description, string type = null)
        {
            ApiKeyScheme = new SecurityScheme { type = type ?? "apiKey", name = name, @in = @in, description = description };
        }

        public void OperationFilter<TFilter>() where TFilter : IOperationFilter, new() => OperationFilters.Add(new TFilter());
        public void DocumentFilter<TFilter>() where TFilter : IDocumentFilter, new() => DocumentFilters.Add(new TFilter());
    }

    public class SwaggerUiConfig
    {
        internal string Title = "Swagger UI";
        internal readonly List<object> KeptOptions = new List<object>();

        public void DocumentTitle(string title) => Title = title;
        public void CssTheme(string theme) => KeptOptions.Add(theme);
        public void InjectStylesheet(Assembly resourceAssembly, string resourceName, string media = "screen", bool embedded = false) => KeptOptions.Add(resourceName);
        public void InjectJavaScript(Assembly resourceAssembly, string resourceName, bool embedded = false) => KeptOptions.Add(resourceName);
        public void ShowExtensions(bool show) => KeptOptions.Add(show);
        public void DisableValidator() => KeptOptions.Add("no validator");
        public void UImaxDisplayedTags(int count) => KeptOptions.Add(count);
        public void UIfilter(string filter) => KeptOptions.Add(filter);
    }

    /// <summary>Answers the document route: the document of the version the route names, or 404.</summary>
    internal class SwaggerDocsHandler : HttpMessageHandler
    {
        private readonly SwaggerDocsConfig config;
        private readonly ConcurrentDictionary<string, string> cache = new ConcurrentDictionary<string, string>();

        public SwaggerDocsHandler(SwaggerDocsConfig config)
        {
            this.config = config;
        }

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            string version = request.GetRouteData().Values["apiVersion"] as string;
            Info info = config.VersionInfo(version);
            if (info == null)
                return Task.FromResult(request.CreateErrorResponse(HttpStatusCode.NotFound, "Unknown API version: " + version));

            HttpConfiguration httpConfig = request.GetConfiguration();
            string root = request.RequestUri.GetLeftPart(UriPartial.Authority) + httpConfig.VirtualPathRoot;
            string json = config.CacheDocuments
                ? cache.GetOrAdd(version + " " + root, key => Build(request, httpConfig, info))
                : Build(request, httpConfig, info);
            var response = new HttpResponseMessage { Content = new StringContent(json, Encoding.UTF8, "application/json") };
            if (config.AllowedOrigin != null)
                response.Headers.Add("Access-Control-Allow-Origin", config.AllowedOrigin);
            return Task.FromResult(response);
        }

        private string Build(HttpRequestMessage request, HttpConfiguration httpConfig, Info info)
        {
            IApiExplorer explorer = httpConfig.Services.GetApiExplorer();
            var registry = new SchemaRegistry(config);
            var doc = new SwaggerDocument
            {
                info = info,
                host = request.RequestUri.Authority,
                basePath = "/" + httpConfig.VirtualPathRoot.Trim('/'),
                schemes = new[] { request.RequestUri.Scheme },
                paths = new Dictionary<string, PathItem>(),
                definitions = registry.Definitions,
                securityDefinitions = config.ApiKeyScheme == null ? null
                    : new Dictionary<string, SecurityScheme> { { config.ApiKeyScheme.name, config.ApiKeyScheme } },
            };
            var actions = explorer.ApiDescriptions.Where(apiDesc => config.VersionSupport(apiDesc, info.version))
                .GroupBy(apiDesc => Path(apiDesc) + " " + apiDesc.HttpMethod.Method.ToLowerInvariant());
            foreach (var sameRoute in actions)
            {
                ApiDescription apiDesc = sameRoute.Count() == 1 ? sameRoute.First() : config.ConflictResolver(sameRoute);
                PathItem pathItem;
                if (!doc.paths.TryGetValue(Path(apiDesc), out pathItem))
                    doc.paths[Path(apiDesc)] = pathItem = new PathItem();
                Operation operation = CreateOperation(apiDesc, registry);
                foreach (IOperationFilter filter in config.OperationFilters)
                    filter.Apply(operation, registry, apiDesc);
                typeof(PathItem).GetProperty(apiDesc.HttpMethod.Method.ToLowerInvariant())?.SetValue(pathItem, operation);
            }
            foreach (IDocumentFilter filter in config.DocumentFilters)
                filter.Apply(doc, registry, explorer);
            return JsonConvert.SerializeObject(doc, config.Indented ? Formatting.Indented : Formatting.None,
                new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
        }

        private static string Path(ApiDescription apiDesc)
        {
            return "/" + apiDesc.RelativePath.Split('?')[0].TrimEnd('/');
        }

        private Operation CreateOperation(ApiDescription apiDesc, SchemaRegistry registry)
        {
            HttpActionDescriptor action = apiDesc.ActionDescriptor;
            var operation = new Operation
            {
                tags = new List<string> { config.GroupBy(apiDesc) },
                summary = config.Comments?.Summary((action as ReflectedHttpActionDescriptor)?.MethodInfo),
                description = apiDesc.Documentation,
                operationId = action.ControllerDescriptor.ControllerName + "_" + action.ActionName,
                produces = apiDesc.SupportedResponseFormatters.SelectMany(f => f.SupportedMediaTypes).Select(m => m.MediaType).Distinct().ToList(),
                parameters = new List<Parameter>(),
                responses = new Dictionary<string, Response>(),
                deprecated = action.GetCustomAttributes<ObsoleteAttribute>().Any() ? true : (bool?)null,
            };
            string path = Path(apiDesc);
            foreach (ApiParameterDescription parameter in apiDesc.ParameterDescriptions)
            {
                Type type = parameter.ParameterDescriptor?.ParameterType ?? typeof(string);
                Schema schema = registry.GetOrRegister(type);
                bool optional = parameter.ParameterDescriptor?.IsOptional ?? false;
                if (parameter.Source == ApiParameterSource.FromBody)
                {
                    operation.consumes = apiDesc.SupportedRequestBodyFormatters.SelectMany(f => f.SupportedMediaTypes).Select(m => m.MediaType).Distinct().ToList();
                    operation.parameters.Add(new Parameter { name = parameter.Name, @in = "body", description = parameter.Documentation, required = !optional, schema = schema });
                }
                else if (path.IndexOf("{" + parameter.Name + "}", StringComparison.OrdinalIgnoreCase) >= 0)
                    operation.parameters.Add(NonBody(parameter.Name, "path", parameter.Documentation, true, schema));
                else if (schema.@ref != null && parameter.Source == ApiParameterSource.FromUri)
                    // A class read from the query string: one parameter per property.
                    foreach (var property in registry.Definitions[schema.@ref.Substring("#/definitions/".Length)].properties)
                        operation.parameters.Add(NonBody(property.Key, "query", null, false, property.Value));
                else
                    operation.parameters.Add(NonBody(parameter.Name, "query", parameter.Documentation, !optional, schema));
            }
            Type responseType = apiDesc.ResponseDescription.ResponseType ?? apiDesc.ResponseDescription.DeclaredType;
            if (responseType == null || responseType == typeof(void))
                operation.responses["204"] = new Response { description = "No Content" };
            else if (typeof(HttpResponseMessage).IsAssignableFrom(responseType) || typeof(IHttpActionResult).IsAssignableFrom(responseType))
                operation.responses["200"] = new Response { description = "OK" };
            else
                operation.responses["200"] = new Response { description = "OK", schema = registry.GetOrRegister(responseType) };
            return operation;
        }

        /// <summary>A path or query parameter: a class (no place outside a body) is described as text.</summary>
        private static Parameter NonBody(string name, string @in, string description, bool required, Schema schema)
        {
            return new Parameter
            {
                name = name, @in = @in, description = description, required = required,
                type = schema.@ref != null ? "string" : schema.type, format = schema.format, items = schema.items, @enum = schema.@enum,
            };
        }
    }

    /// <summary>Answers swagger/ui/index with a page that links each version's document and shows the first.</summary>
    internal class SwaggerUiHandler : HttpMessageHandler
    {
        private readonly SwaggerUiConfig config;
        private readonly SwaggerDocsConfig docsConfig;
        private readonly string docsRouteTemplate;

        public SwaggerUiHandler(SwaggerUiConfig config, SwaggerDocsConfig docsConfig, string docsRouteTemplate)
        {
            this.config = config;
            this.docsConfig = docsConfig;
            this.docsRouteTemplate = docsRouteTemplate;
        }

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            string asset = request.GetRouteData().Values["assetPath"] as string;
            if (!string.IsNullOrEmpty(asset) && asset != "index")
                return Task.FromResult(request.CreateErrorResponse(HttpStatusCode.NotFound, "No such asset: " + asset));

            string root = request.GetConfiguration().VirtualPathRoot.TrimEnd('/') + "/";
            var urls = docsConfig.VersionNames.Select(v => new { v, url = root + docsRouteTemplate.Replace("{apiVersion}", v) }).ToList();
            string title = WebUtility.HtmlEncode(config.Title);
            var html = new StringBuilder("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>" + title + "</title></head><body><h1>" + title + "</h1><ul>");
            foreach (var doc in urls)
                html.Append("<li><a href=\"" + WebUtility.HtmlEncode(doc.url) + "\">" + WebUtility.HtmlEncode(doc.v) + "</a></li>");
            html.Append("</ul><pre id=\"doc\"></pre>");
            if (urls.Count > 0)
                html.Append("<script>fetch(" + JsonConvert.ToString(urls[0].url) + ").then(function (r) { return r.text(); })"
                    + ".then(function (t) { document.getElementById('doc').textContent = t; });</script>");
            html.Append("</body></html>");
            return Task.FromResult(new HttpResponseMessage { Content = new StringContent(html.ToString(), Encoding.UTF8, "text/html") });
        }
    }
}

namespace Swagger.Net.XmlComments
{
    /// <summary>The summaries of a documentation file's methods, by the method's member id.</summary>
    public class XmlCommentsReader
    {
        private readonly Dictionary<string, string> summaries;

        public XmlCommentsReader(string xmlCommentsPath)
        {
            summaries = System.Xml.Linq.XDocument.Load(xmlCommentsPath).Descendants("member")
                .Where(m => m.Element("summary") != null)
                .GroupBy(m => (string)m.Attribute("name"))
                .ToDictionary(g => g.Key, g => string.Join(" ", g.First().Element("summary").Value.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)));
        }

        internal string Summary(MethodInfo method)
        {
            if (method == null) return null;
            string id = "M:" + method.DeclaringType.FullName.Replace('+', '.') + "." + method.Name;
            ParameterInfo[] parameters = method.GetParameters();
            if (parameters.Length > 0)
                id += "(" + string.Join(",", parameters.Select(p => p.ParameterType.FullName)) + ")";
            string summary;
            return summaries.TryGetValue(id, out summary) ? summary : null;
        }
    }
}
