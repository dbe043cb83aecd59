/*
 * Swagger operation filter that hides from the generated document any action parameter marked with
 * SwaggerIgnoreParameterAttribute, matching described parameters to Swagger parameters by name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Evsano.WebAPI.Attributes;
using System.Web.Http.Description;
using Swagger.Net;

namespace Evsano.WebAPI.App_Start.Filters
{
    public class RemoveIgnoredParametersOperationFilter : IOperationFilter
    {
        public void Apply(Operation operation, SchemaRegistry schemaRegistry, ApiDescription apiDescription)
        {
            // The matches are copied with ToArray first, so removing entries does not disturb the
            // lazy query over operation.parameters.
            foreach (var p in apiDescription.ParameterDescriptions
                .Where(p => p.ParameterDescriptor != null &&
                p.ParameterDescriptor.GetCustomAttributes<SwaggerIgnoreParameterAttribute>().Any())
                .Select(p => operation.parameters.FirstOrDefault(operationParam => operationParam.name == p.Name))
                .ToArray())
            {
                // A marked parameter with no same-named Swagger parameter yields null from
                // FirstOrDefault and is skipped.
                if (p != null)
                {
                    operation.parameters.Remove(p);
                }
            }
        }
    }
}
