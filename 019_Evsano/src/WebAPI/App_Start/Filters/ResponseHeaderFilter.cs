/*
 * Documents response headers in Swagger output: each ResponseHeaderAttribute on an action is
 * attached to the operation response whose key equals the attribute's numeric status code.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Http.Description;
using Swagger.Net;
using Evsano.WebAPI.Attributes;

namespace Evsano.WebAPI.App_Start.Filters
{
	/// <summary>
	/// Adds headers to operation responses.
	/// </summary>
	public class ResponseHeaderFilter : IOperationFilter
	{
		/// <summary>
		/// Apply the headers to a response
		/// </summary>
		/// <param name="operation"></param>
		/// <param name="schemaRegistry"></param>
		/// <param name="apiDescription"></param>
		public void Apply(Operation operation, SchemaRegistry schemaRegistry, ApiDescription apiDescription)
		{
			List<ResponseHeaderAttribute> responseHeaders = apiDescription.ActionDescriptor.GetCustomAttributes<ResponseHeaderAttribute>().ToList();
			if(!responseHeaders.Any())
			{
				return;
			}

			// Response keys are status code strings, so a header declared for status 404 becomes
			// "404" and matches only that key; attributes for codes absent from the responses are
			// ignored.
			foreach (string responseCode in operation.responses.Keys)
			{
                IEnumerable<ResponseHeaderAttribute> headersForResponse = responseHeaders.Where(header => ((int)header.StatusCode).ToString() == responseCode);
				if(headersForResponse.Any())
				{
					Response swaggerResponse= operation.responses[responseCode];
					// The headers dictionary is created only for responses that receive at least
					// one header.
					if(swaggerResponse.headers == null)
					{
						swaggerResponse.headers = new Dictionary<string, Header>();
					}
					foreach(ResponseHeaderAttribute responseHeader in headersForResponse)
					{
						// Assigning by name means a later attribute with the same header name
						// replaces the earlier description.
						swaggerResponse.headers[responseHeader.Name] = new Swagger.Net.Header
						{ 
							description = responseHeader.Description 
						};
					}
				}
			}
		}
	}
}
