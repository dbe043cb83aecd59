/*
 * Builds a sign-in redirect URL for an external audience service: it gathers the current client's
 * customer GUID, the user's id and name, and whether the user is an administrator, posts them with
 * the API key through the injected proxy, and returns the URL from the reply.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.Script.Serialization;
using Evsano.API.Facades;
using Newtonsoft.Json;

namespace Evsano.Data.Facades
{
    public class TorriraAudienceFacade : DataContextFacade, ITorriraAudienceFacade
    {
        private ITorriraAudienceProxy proxy;
        private string apiKey;

        internal class ZampliaRequestData
        {
            public string UniqueCustomerGUID { get; set; }
            public int UserId { get; set; }
            public string Username { get; set; }
            public bool IsAdmin { get; set; }
        }

        internal class ZampliaResponse
        {
            public string token { get; set; }
            public string zampliaUrl { get; set; }
        }

        public TorriraAudienceFacade(DataContext context, ITorriraAudienceProxy proxy, string apiKey) : base(context)
        {
            this.proxy = proxy;
            this.apiKey = apiKey;
        }

        public string GetRedirectUrl()
        {
            // The ?. gives null when GetClient returns no client.
            var torriraCustomerGuid = DataContext.System.GetClient(ClientId, true)?.TorriraCustomerGuid;
            var userId = Context.UserId;
            var userName = Context.User.GetUser(Context.UserId).UserName;
            var isAdmin = Context.Security.IsUserAdministrator(Context.UserId);
            var zampliaRequestData = new ZampliaRequestData
            {
                UniqueCustomerGUID = torriraCustomerGuid.ToString(),
                UserId = userId,
                Username = userName,
                IsAdmin = isAdmin
            };
            // The request is posted with an empty path argument and the API key from construction;
            // only zampliaUrl is read from the response, and token goes unused here.
            var zampliaResponse = proxy.ExecutePostRequest<ZampliaRequestData, ZampliaResponse>(string.Empty, apiKey, zampliaRequestData);
            return zampliaResponse.zampliaUrl;
        }
    }
}
