/*
 * Swagger operation filter that documents a 401 response for actions marked with
 * AuthorizeSecurityRole. Only attributes on the action itself are checked.
 */
using Swagger.Net;
using System.Linq;
using System.Net;
using System.Web.Http.Description;

namespace Evsano.WebAPI.Filters {
    public class AuthorizeSecurityRoleFilter : IOperationFilter {
        public void Apply(Operation operation, SchemaRegistry schemaRegistry, ApiDescription apiDescription) {
            if (apiDescription.ActionDescriptor.GetCustomAttributes<AuthorizeSecurityRole>().Any()) {
                operation.responses["401"] = new Response() {
                    description = "The request must be authenticated using the Authorization HTTP header"
                };
            }
        }
    }
}
