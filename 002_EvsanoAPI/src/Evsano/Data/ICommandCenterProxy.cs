/*
 * Extends the general web API proxy with a paged data table request and system get, post and put
 * requests that each accept an optional context id and context string.
 */
using Evsano.API.Projects.DTO;
using Evsano.API;
using Evsano.API.DTO;
using Evsano.API.Enums.Client;
using Evsano.API.Message;
using Evsano.API.Message.DTO;
using Evsano.API.MultiMode;
using Evsano.API.MultiMode.DTO;
using Evsano.API.Multimedia;
using Evsano.API.Survey.Reporting;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Xml.Serialization;

namespace Evsano.Data
{
    /// <summary>
    /// Acuity API proxy interface
    /// </summary>
    public interface ICommandCenterProxy : IWebAPIProxy
    {      
        /// <summary>
        /// Executes datatables get request
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="route"></param>
        /// <param name="authorization"></param>
        /// <param name="tableParams"></param>
        /// <returns></returns>
        DataTableResultDTO<T> ExecuteDataTableRequest<T>(string route, string authorization, DataTableParamsDTO tableParams, object data = null, bool longRequest = false);

        /// <summary>
        /// The system get returns the raw response string, the post returns a value of the same
        /// type it sends, and the put returns nothing; contextId and context default to null.
        /// </summary>
        string ExecuteSystemGetRequest(string route, string authorization, int? contextId = null, string context = null);
        T ExecuteSystemPostRequest<T>(string route, string authorization, T data, int? contextId = null, string context = null);
        void ExecuteSystemPutRequest(string route, string authorization, object data = null, int? contextId = null, string context = null);
    }
}
