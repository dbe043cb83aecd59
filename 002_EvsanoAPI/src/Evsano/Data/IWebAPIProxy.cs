using Evsano.API;
using Evsano.Resources;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace Evsano.Data
{
    /// <summary>
    /// Web API proxy interface.
    /// Execute http calls against Acuity and MarketSight APIs
    /// </summary>
    public interface IWebAPIProxy 
    {
        /// <summary>
        /// Creates and returns the http web request for a specific web method
        /// </summary>
        /// <param name="url"></param>
        /// <param name="method"></param>
        /// <param name="authorization"></param>
        /// <param name="contentType"></param>
        /// <returns></returns>
        HttpWebRequest CreateAPIRequest(string url, HttpRequestMethod method, string authorization, string contentType, bool longRequest = false);

        /// <summary>
        /// Executes a get request to the server
        /// </summary>
        /// <param name="route"></param>
        /// <returns></returns>
        string ExecuteGetRequest(string route);

        /// <summary>
        /// Executes a get request to the server
        /// </summary>
        /// <param name="route"></param>
        /// <param name="authorization"></param>
        /// <returns></returns>
        string ExecuteGetRequest(string route, string authorization, bool longRequest = false);
        /// <summary>
        /// Same as the string overload, but the response body is deserialized into TResult.
        /// </summary>
        TResult ExecuteGetRequest<TResult>(string route, string authorization, bool longRequest = false);

        /// <summary>
        /// Executes a get request to the server
        /// </summary>
        /// <param name="route"></param>
        /// <param name="authorization"></param>
        /// <returns></returns>
        Stream ExecuteGetRequestStream(string route, string authorization);

        /// <summary>
        /// Executes a post request to the server
        /// </summary>
        /// <param name="route"></param>
        /// <param name="authorization"></param>
        /// <param name="data"></param>
        void ExecutePostRequest(string route, string authorization, object data = null, bool longRequest = false);

        /// <summary>
        /// Executes a post request to the server
        /// </summary>
        /// <param name="route"></param>
        /// <param name="authorization"></param>
        /// <param name="data"></param>
        TData ExecutePostRequest<TData>(string route, string authorization, TData data, bool longRequest = false);

        /// <summary>
        /// Executes a post request to the server
        /// </summary>
        /// <param name="route"></param>
        /// <param name="authorization"></param>
        /// <param name="data"></param>
        TResult ExecutePostRequest<TData, TResult>(string route, string authorization, TData data);
        /// <summary>
        /// Sends the dictionary as form fields and deserializes the response into TResult.
        /// </summary>
        TResult ExecuteFormDataPostRequest<TResult>(string route, string authorization, IDictionary<string, object> data);
        /// <summary>
        /// Sends the dictionary as multipart form data so that file content can travel with the
        /// fields; the PUT and PATCH versions below do the same with a different verb.
        /// </summary>
        TResult ExecuteMultiFormDataPostRequest<TResult>(string route, string authorization, IDictionary<string, object> data);
        TResult ExecuteMultiFormDataPutRequest<TResult>(string route, string authorization, IDictionary<string, object> data);
        TResult ExecuteMultiFormDataPatchRequest<TResult>(string route, string authorization, IDictionary<string,object> data);

        /// <summary>
        /// Executes a put request to the server
        /// </summary>
        /// <param name="route"></param>
        /// <param name="authorization"></param>
        /// <param name="data"></param>
        void ExecutePutRequest(string route, string authorization, object data = null);

        
        /// <summary>
        /// Unlike the plain PUT, this overload returns the response deserialized into TResult and
        /// can be marked as a long request.
        /// </summary>
        TResult ExecutePutRequest<TData, TResult>(string route, string authorization, TData data, bool longRequest = false);

        /// <summary>
        /// PATCH with an optional body and no result.
        /// </summary>
        void ExecutePatchRequest(string route, string authorization, object data = null);

        /// <summary>
        /// Executes a delete request to the server
        /// </summary>
        /// <param name="route"></param>
        /// <param name="authorization"></param>
        /// <param name="data"></param>
        void ExecuteDeleteRequest(string route, string authorization, object data = null);

        /// <summary>
        /// DELETE that reads the response into TResult; unlike the void overload, it sends no body.
        /// </summary>
        TResult ExecuteDeleteRequest<TResult>(string route, string authorization);
    }
}
