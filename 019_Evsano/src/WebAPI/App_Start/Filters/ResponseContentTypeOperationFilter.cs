using System.Linq;
using System.Collections.ObjectModel;
using System.Web;
using System.Web.Http.Description;
using Swagger.Net;
using Evsano.WebAPI.Attributes;

namespace Evsano.WebAPI.App_Start.Filters
{
	/// <summary>
	/// Adds Content Types for the operation response content types
	/// </summary>
	public class ResponseContentTypeOperationFilter : IOperationFilter
	{
		/// <summary>
		/// Apply the Content Types to the operation response content types
		/// </summary>
		/// <param name="operation"></param>
		/// <param name="schemaRegistry"></param>
		/// <param name="apiDescription"></param>
		public void Apply(Operation operation, SchemaRegistry schemaRegistry, ApiDescription apiDescription)
		{
			// Actions without the attribute keep whatever produces list the generator already set.
			Collection<ResponseContentTypeAttribute> responseContentTypes = apiDescription.ActionDescriptor.GetCustomAttributes<ResponseContentTypeAttribute>();
			if(responseContentTypes.Any())
			{
				// Replaces the list rather than merging; content types from several attributes are
				// flattened in attribute order, duplicates kept.
				operation.produces = responseContentTypes.SelectMany(a => a.ContentTypes).ToList();
			}
		}
	}
}
