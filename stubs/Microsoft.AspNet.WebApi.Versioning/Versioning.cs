// Stand-in for ASP.NET Web API Versioning (Microsoft.AspNet.WebApi.Versioning, not served): only the
// members the Evsano Web API calls. AddApiVersioning keeps the options in the configuration; a request's
// version is read by the options' reader (none given: null, and the caller takes the default version).
// Controllers are selected by name, as Web API does (the API's controller names are unique across
// versions); the controller conventions are kept but not applied.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Controllers;
using Microsoft.Web.Http.Versioning;
using Microsoft.Web.Http.Versioning.Conventions;

namespace Microsoft.Web.Http
{
    public class ApiVersion
    {
        public ApiVersion(int majorVersion, int minorVersion)
        {
            MajorVersion = majorVersion;
            MinorVersion = minorVersion;
        }

        public int MajorVersion { get; }
        public int MinorVersion { get; }

        /// <summary>"2" or "2.0" (a leading "v" allowed); false for anything else.</summary>
        public static bool TryParse(string text, out ApiVersion version)
        {
            version = null;
            if (string.IsNullOrWhiteSpace(text)) return false;
            string[] parts = text.Trim().TrimStart('v', 'V').Split('.');
            int major, minor = 0;
            if (parts.Length > 2 || !int.TryParse(parts[0], NumberStyles.None, CultureInfo.InvariantCulture, out major)
                || (parts.Length == 2 && !int.TryParse(parts[1], NumberStyles.None, CultureInfo.InvariantCulture, out minor)))
                return false;
            version = new ApiVersion(major, minor);
            return true;
        }

        public override string ToString() => MajorVersion + "." + MinorVersion;
    }

    public static class HttpRequestMessageExtensions
    {
        /// <summary>The version the request asks for through the configured reader; null if none.</summary>
        public static ApiVersion GetRequestedApiVersion(this HttpRequestMessage request)
        {
            ApiVersion version;
            string text = request.GetApiVersioningOptions().ApiVersionReader?.Read(request);
            return ApiVersion.TryParse(text, out version) ? version : null;
        }

        public static ApiVersioningOptions GetApiVersioningOptions(this HttpRequestMessage request)
        {
            object options = null;
            request.GetConfiguration()?.Properties.TryGetValue(typeof(ApiVersioningOptions), out options);
            return options as ApiVersioningOptions ?? new ApiVersioningOptions();
        }
    }
}

namespace Microsoft.Web.Http.Versioning
{
    public interface IApiVersionReader
    {
        string Read(HttpRequestMessage request);
    }

    public class HeaderApiVersionReader : IApiVersionReader
    {
        private readonly string[] headerNames;

        public HeaderApiVersionReader(params string[] headerNames)
        {
            this.headerNames = headerNames;
        }

        public string Read(HttpRequestMessage request)
        {
            IEnumerable<string> values;
            return headerNames.Select(name => request.Headers.TryGetValues(name, out values) ? values.FirstOrDefault() : null)
                              .FirstOrDefault(value => !string.IsNullOrWhiteSpace(value));
        }
    }

    public interface IApiVersionSelector
    {
    }

    /// <summary>With no version asked for, the lowest version a controller implements (kept in the options).</summary>
    public class LowestImplementedApiVersionSelector : IApiVersionSelector
    {
        public LowestImplementedApiVersionSelector(ApiVersioningOptions options)
        {
        }
    }

    public class ApiVersioningOptions
    {
        public ApiVersion DefaultApiVersion { get; set; } = new ApiVersion(1, 0);
        public bool AssumeDefaultVersionWhenUnspecified { get; set; }
        public bool ReportApiVersions { get; set; }
        public IApiVersionReader ApiVersionReader { get; set; }
        public IApiVersionSelector ApiVersionSelector { get; set; }
        public ApiVersionConventionBuilder Conventions { get; } = new ApiVersionConventionBuilder();
    }
}

namespace Microsoft.Web.Http.Versioning.Conventions
{
    public interface IControllerConventionBuilder
    {
        void HasApiVersion(ApiVersion apiVersion);
    }

    public interface IControllerConvention
    {
        bool Apply(IControllerConventionBuilder controller, HttpControllerDescriptor controllerDescriptor);
    }

    public class ApiVersionConventionBuilder
    {
        private readonly List<IControllerConvention> conventions = new List<IControllerConvention>();

        public void Add(IControllerConvention convention) => conventions.Add(convention);

        /// <summary>The versions the conventions give a controller (each applied until one says it applied).</summary>
        public IList<ApiVersion> ApiVersionsOf(HttpControllerDescriptor controllerDescriptor)
        {
            var builder = new VersionsBuilder();
            conventions.FirstOrDefault(convention => convention.Apply(builder, controllerDescriptor));
            return builder.Versions;
        }

        private class VersionsBuilder : IControllerConventionBuilder
        {
            public readonly List<ApiVersion> Versions = new List<ApiVersion>();

            public void HasApiVersion(ApiVersion apiVersion) => Versions.Add(apiVersion);
        }
    }
}

namespace System.Web.Http
{
    public static class HttpConfigurationExtensions
    {
        public static void AddApiVersioning(this HttpConfiguration configuration, Action<ApiVersioningOptions> setupAction)
        {
            var options = new ApiVersioningOptions();
            setupAction(options);
            configuration.Properties[typeof(ApiVersioningOptions)] = options;
        }
    }
}
