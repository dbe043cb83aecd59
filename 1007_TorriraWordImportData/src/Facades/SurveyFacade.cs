/*
 * Posts imported question data as JSON to a web API for the context's current survey. The
 * constructor reads the encryption key and vector settings once. Each import then reads the API
 * base address and fetches the user's API token. It wraps the token with the client and user ids
 * into an encrypted ticket, then posts through AcuityProxy with that ticket in the Authorization
 * header.
 */
using System;
using Torrira.WordImport.Data.Interfaces;
using Torrira.WordImport.Data.WebApiProxies;
using Torrira.WordImport.Security.Encryption;

namespace Torrira.WordImport.Data.Facades
{
    public class SurveyFacade : DataContextFacade, ISurveyFacade
    {
        private AcuityProxy _acuityProxy;
        private string _key;
        private string _vector;

        public SurveyFacade(DataContext context) : base(context)
        {
            _acuityProxy = new AcuityProxy();
            _key = Context.ApplicationSettings.GetSetting("CriptoKey", "");
            _vector = Context.ApplicationSettings.GetSetting("CriptoVector", "");
        }

        /// <summary>
        /// SetSessionInfo must have been called first, or .Value throws; failures are logged, then
        /// rethrown unchanged.
        /// </summary>
        public void ImportQuestions(object questionData)
        {
            try
            {
                var baseUri = new Uri(Context.ApplicationSettings.GetSetting("Evsano_WebAPIUrl", ""));
                var route = new Uri(baseUri, $"survey/import/text/{Context.SurveyId.Value}");
                var token = Context.UserLogin.GetApiToken();
                var ticket = SecurityTicketEncrypter.Instance.EncryptClientTicket(_key, _vector, Context.ClientId.Value, Context.UserId.Value, token);
                var auth = $"Client {ticket}";

                _acuityProxy.ExecutePostRequest(route.ToString(), auth, questionData);
            }
            catch (Exception e)
            {
                Context.Logs.Error(e, "Error occurred during import");
                throw;
            }
        }
    }
}
