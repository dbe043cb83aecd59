using System.Linq;
using System.Web.Http.Controllers;
using Microsoft.Web.Http;
using Microsoft.Web.Http.Versioning.Conventions;

namespace Evsano.WebAPI.App_Start.Conventions
{
    /// <summary>
    /// A controller's API version is the version folder of its namespace (Controllers.V1 → 1.0,
    /// Controllers.V2 → 2.0); a controller outside them gets none from this convention.
    /// </summary>
    public class CustomNamespaceVersioningConvention : IControllerConvention
    {
        public bool Apply(IControllerConventionBuilder controller, HttpControllerDescriptor controllerDescriptor)
        {
            string segment = controllerDescriptor.ControllerType.Namespace?.Split('.')
                .FirstOrDefault(part => part.Length > 1 && (part[0] == 'V' || part[0] == 'v') && part.Skip(1).All(char.IsDigit));
            ApiVersion version;
            if (segment == null || !ApiVersion.TryParse(segment, out version)) return false;
            controller.HasApiVersion(version);
            return true;
        }
    }
}
