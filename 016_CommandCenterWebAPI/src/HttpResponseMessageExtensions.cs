/*
 * Turns a DataTableResult into a 200 OK response whose body holds only the Data rows, with the
 * counts carried in headers. X-Total-Count holds TotalRecords and X-Displayed-Count holds
 * TotalDisplayedRecords. Content-Language is set only when Language has non-whitespace text.
 */
using CommandCenter.API;
using CommandCenter.API.Definition;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Net.Http;
using System.Web.Http.Filters;

namespace CommandCenter.WebAPI
{
    public static class HttpResponseMessageExtensions
    {


        public static HttpResponseMessage CreateResponse<T>(this HttpRequestMessage request, DataTableResult<T> result)
        {

            var response = request.CreateResponse(System.Net.HttpStatusCode.OK, result.Data);

            response.Headers.Add("X-Total-Count", result.TotalRecords.ToString());
            response.Headers.Add("X-Displayed-Count", result.TotalDisplayedRecords.ToString());
            if (!String.IsNullOrWhiteSpace(result.Language))
            {
                response.Content.Headers.ContentLanguage.Add(result.Language);
            }

            return response;
        }

    }
}
