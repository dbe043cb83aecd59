// Stand-in for ASP.NET Web API Versioning (Microsoft.AspNet.WebApi.Versioning, not served): the
// versioned API explorer the Evsano Web API's SwaggerConfig asks for, written from it. Each documented
// action belongs to the version its controller's conventions give (the lowest, if several; none: the
// default version), named by its number ("1", "1.5"); the versions are grouped from Web API's
// IApiExplorer each time they are read. The conventions carry no deprecation: no version is deprecated.
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using System.Web.Http.Description;
using Microsoft.Web.Http.Versioning;

namespace Microsoft.Web.Http.Description
{
    public class ApiDescriptionGroup
    {
        public ApiDescriptionGroup(ApiVersion apiVersion, string name)
        {
            ApiVersion = apiVersion;
            Name = name;
        }

        public ApiVersion ApiVersion { get; }
        public string Name { get; }
        public bool IsDeprecated { get; }
    }

    public class VersionedApiExplorer
    {
        private readonly HttpConfiguration configuration;

        public VersionedApiExplorer(HttpConfiguration configuration)
        {
            this.configuration = configuration;
        }

        public IReadOnlyList<ApiDescriptionGroup> ApiDescriptions =>
            configuration.Services.GetApiExplorer().ApiDescriptions
                .Select(ApiDescriptionExtensions.GetApiVersion)
                .GroupBy(ApiDescriptionExtensions.GroupName)
                .Select(group => new ApiDescriptionGroup(group.First(), group.Key))
                .OrderBy(group => group.ApiVersion.MajorVersion).ThenBy(group => group.ApiVersion.MinorVersion)
                .ToList();
    }

    public static class ApiDescriptionExtensions
    {
        public static string GetGroupName(this ApiDescription apiDescription) => GroupName(GetApiVersion(apiDescription));

        internal static ApiVersion GetApiVersion(ApiDescription apiDescription)
        {
            object options;
            apiDescription.ActionDescriptor.Configuration.Properties.TryGetValue(typeof(ApiVersioningOptions), out options);
            var versioning = options as ApiVersioningOptions ?? new ApiVersioningOptions();
            return versioning.Conventions.ApiVersionsOf(apiDescription.ActionDescriptor.ControllerDescriptor)
                .OrderBy(v => v.MajorVersion).ThenBy(v => v.MinorVersion).FirstOrDefault() ?? versioning.DefaultApiVersion;
        }

        internal static string GroupName(ApiVersion version) =>
            version.MinorVersion == 0 ? version.MajorVersion.ToString() : version.ToString();
    }
}

namespace System.Web.Http
{
    public static class VersionedApiExplorerExtensions
    {
        public static Microsoft.Web.Http.Description.VersionedApiExplorer AddVersionedApiExplorer(this HttpConfiguration configuration) =>
            new Microsoft.Web.Http.Description.VersionedApiExplorer(configuration);
    }
}
