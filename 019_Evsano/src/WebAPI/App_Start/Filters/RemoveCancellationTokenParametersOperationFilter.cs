/*
 * Swagger operation filter that strips every CancellationToken-typed action parameter from the
 * generated operation, matching each described parameter to its Swagger parameter by name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Threading;
using System.Web.Http.Description;
using Swagger.Net;

namespace Evsano.WebAPI.App_Start.Filters
{
    public class RemoveCancellationTokenParametersOperationFilter : IOperationFilter
    {
        public void Apply(Operation operation, SchemaRegistry schemaRegistry, ApiDescription apiDescription)
        {
            // Matches are copied with ToArray before removal, so operation.parameters is not
            // changed while the lazy query that reads it is still running.
            foreach (var p in apiDescription.ParameterDescriptions
                .Where(p => p.ParameterDescriptor != null &&
                p.ParameterDescriptor.ParameterType == typeof(CancellationToken))
                .Select(p => operation.parameters.FirstOrDefault(operationParam => operationParam.name == p.Name))
                .ToArray())
            {
                operation.parameters.Remove(p);
            }
        }
    }
}
