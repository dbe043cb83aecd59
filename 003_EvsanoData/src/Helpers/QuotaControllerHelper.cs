/*
 * Sends quota-related events to a remote service as JSON POST requests through a shared
 * HttpClient. Each public method serializes its payload with System.Text.Json and builds a request
 * to a relative QuotaEvent path via CreateRequest. CreateRequest attaches a new authentication
 * token for the stored client id and an optional user id. The method then starts the send without
 * waiting for the response. Exceptions raised while building or starting a request are logged
 * rather than thrown, so callers receive neither a result nor an error.
 */
using Evsano.API;
using Evsano.Framework;
using System;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using Torrira.Diagnostic;

namespace Evsano.Data.Helpers
{
    public class QuotaControllerHelper
    {
        /// <summary>
        /// The request URIs are relative, so this client needs a BaseAddress for the QuotaEvent
        /// paths to resolve against.
        /// </summary>
        private readonly HttpClient httpClient;
        /// <summary>
        /// Client id used for every authentication token this instance creates, independent of the
        /// surveyInfo carried inside payloads.
        /// </summary>
        private readonly int clientId;
        public QuotaControllerHelper(
            HttpClient httpClient,
            int clientId)
        {
            this.httpClient = httpClient;
            this.clientId = clientId;
        }

        /// <summary>
        /// No user id is passed, so the token is created with a null userId.
        /// </summary>
        public void RefreshQuotaImportSample(QuotaImportSampleInfoDTO info)
        {
            try
            {
                var virtualResource = new StringContent(JsonSerializer.Serialize(info), Encoding.UTF8, "application/json");
                var request = CreateRequest("QuotaEvent/QuotaImportSample", virtualResource);
                httpClient.SendAsync(request);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error while dispatching survey status event. ");
            }
        }

        public void RefreshRespondentQuota(RespondentSurveyStratumInfoDTO quotaEventDispatcherModelDTO, int userId)
        {
            try
            {
                var virtualResource = new StringContent(JsonSerializer.Serialize(quotaEventDispatcherModelDTO), Encoding.UTF8, "application/json");
                var request = CreateRequest("QuotaEvent/RefreshRespondentQuota", virtualResource, userId);
                httpClient.SendAsync(request);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error while dispatching survey status event. ");
            }
        }

        public void RecalculateQuotaStratum(QuotaStratumInfoDTO quotaStratumInfoDTO, int? userId = null)
        {
            try
            {
                var virtualResource = new StringContent(JsonSerializer.Serialize(quotaStratumInfoDTO), Encoding.UTF8, "application/json");
                var request = CreateRequest("QuotaEvent/RecalculateQuotaStratum", virtualResource, userId);
                httpClient.SendAsync(request);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error while dispatching survey status event. ");
            }
        }

        public void RecalculateQuotaByTransactionKey(QuotaTransactionKeyInfoDto quotaTransactionKeyInfoDto, int? userId = null)
        {
            try
            {
                var virtualResource = new StringContent(JsonSerializer.Serialize(quotaTransactionKeyInfoDto), Encoding.UTF8, "application/json");
                var request = CreateRequest("QuotaEvent/RecalculateQuotabyTransactionKey", virtualResource, userId);
                httpClient.SendAsync(request);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error while dispatching Quota Transaction Key event. ");
            }
        }

        /// <summary>
        /// Posts the bare SurveyInfo rather than a DTOBase-derived payload, so surveyId and
        /// clientId sit at the top level of the JSON body.
        /// </summary>
        public void RecalculateQuotaForSurvey(SurveyInfo surveyInfo, int userId)
        {
            try
            {

                var virtualResource = new StringContent(JsonSerializer.Serialize(surveyInfo), Encoding.UTF8, "application/json");
                var request = CreateRequest("QuotaEvent/RecalculateQuotaForSurvey", virtualResource, userId);
                httpClient.SendAsync(request);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error while recalculating quota while deleting all respondents. ");
            }
        }
        /// <summary>
        /// A token is created for each request through DataContext.Current, so every call needs a
        /// current data context. The token is sent in the AuthenticationToken header as its
        /// ToString() text.
        /// </summary>
        private HttpRequestMessage CreateRequest(string path, HttpContent content, int? userId = null)
        {
            var httpRequestMessage = new HttpRequestMessage
            {
                Method = HttpMethod.Post,
                RequestUri = new Uri(path, UriKind.Relative),
                Content = content
            };
            var authToken = DataContext.Current.AuthenticationSessionFacade.CreateAuthenticationSession(Evsano.Framework.Application.Dashboard, clientId, userId);
            httpRequestMessage.Headers.Add("AuthenticationToken", authToken.ToString());
            return httpRequestMessage;
        }
    }
    /// <summary>
    /// Default JsonSerializer options keep property names as written, so the lowercase respondentId
    /// and variables become the JSON keys; renaming them changes the request body.
    /// </summary>
    public class RespondentSurveyStratumInfoDTO : DTOBase
    {
        public int respondentId
        {
            get;
            set;
        }
        public System.Collections.Generic.ICollection<string> variables
        {
            get;
            set;
        }
    }
    public class QuotaImportSampleInfoDTO : DTOBase
    {
        public int WaveImportNo
        {
            get;
            set;
        }
    }
    public class QuotaTransactionKeyInfoDto : DTOBase
    {
        public Guid TransactionKey { get; set; }
        public string Variable { get; set; }
    }
    public class QuotaStratumInfoDTO : DTOBase
    {
        public System.Collections.Generic.ICollection<int> quotaIds { get; set; }
    }
    /// <summary>
    /// Base for every quota payload except the one sent by RecalculateQuotaForSurvey. It places the
    /// survey and client ids under a surveyInfo key in the JSON.
    /// </summary>
    public class DTOBase
    {
        public SurveyInfo surveyInfo { get; set; }
    }
    public class SurveyInfo
    {
        public int surveyId { get; set; }
        public int clientId { get; set; }
    }
}
