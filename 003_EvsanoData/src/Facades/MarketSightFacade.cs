using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Evsano.Model.EvsanoDatabase;
using Torrira.StateManagement;

namespace Evsano.Data.Facades
{
    /// <summary>
    /// The client's MarketSight integration as UserFacade and ProjectFacade use it: its users,
    /// reached through MarketSightProxy at the client's MarketSight base URL with a bearer token
    /// of the client's credentials (client credentials grant), and the dataset records the
    /// platform keeps for its surveys and projects. No MarketSight contract is in the repo: the
    /// user routes are named after the calls (users, users/{id}/activate ...). A missing user
    /// comes back as ItemNotFoundException and a taken name as DuplicatePropertyException, as
    /// WebAPIErrorHandler maps them.
    /// </summary>
    public partial class MarketSightFacade : DataContextFacade
    {
        private readonly IStateProvider stateProvider;
        private readonly IContextInfoProvider contextInfoProvider;
        private readonly IStateProvider sessionProvider;
        private MarketSightProxy proxy;

        public MarketSightFacade(DataContext context, IStateProvider stateProvider, IContextInfoProvider contextInfoProvider, IStateProvider sessionProvider) : base(context)
        {
            this.stateProvider = stateProvider;
            this.contextInfoProvider = contextInfoProvider;
            this.sessionProvider = sessionProvider;
        }

        /// <summary>
        /// The id MarketSight gives, in the Guid form the platform stores ("D", lower case).
        /// </summary>
        public string UnpackGuid(string guid)
        {
            return Guid.Parse(guid).ToString("D");
        }

        public MarketSightUser CreateUser(string userName, string firstName, string lastName, string email)
        {
            return Proxy.ExecutePostRequest<MarketSightUser, MarketSightUser>("users", GetToken(),
                new MarketSightUser { UserName = userName, FirstName = firstName, LastName = lastName, Email = email });
        }

        public void ActivateUser(string userId)
        {
            Proxy.ExecutePutRequest($"users/{userId}/activate", GetToken());
        }

        public void DeactivateUser(string userId)
        {
            Proxy.ExecutePutRequest($"users/{userId}/deactivate", GetToken());
        }

        /// <summary>
        /// Links the MarketSight user to the platform user (its id and name), for single sign-on.
        /// </summary>
        public void CreateUserAssociation(string userId, int externalId, string externalUsername)
        {
            Proxy.ExecutePostRequest($"users/{userId}/associations", GetToken(), new Dictionary<string, object> { { "externalId", externalId }, { "externalUsername", externalUsername } });
        }

        /// <summary>
        /// Removes the client's dataset records of a survey (isProject false) or a project, with
        /// their extractions, extracted respondents and history.
        /// </summary>
        public void DeleteDatasetInfo(int itemId, bool isProject)
        {
            var db = DataContext.Config.GetEvsanoEntities();
            foreach (var dataset in db.MarketSightDatasets.Where(d => d.ClientId == ClientId && d.ItemId == itemId && d.IsProject == isProject).ToList())
            {
                foreach (var extraction in db.MarketSightDatasetExtractions.Where(e => e.MarketSightDatasetId == dataset.Id).ToList())
                {
                    foreach (var respondent in db.MarketSightDatasetExtractionRespondents.Where(r => r.MarketSightDatasetExtractionId == extraction.Id).ToList())
                    {
                        db.MarketSightDatasetExtractionRespondents.Remove(respondent);
                    }
                    foreach (var history in db.MarketSightDatasetHistories.Where(h => h.MarketSightDatasetExtractionId == extraction.Id).ToList())
                    {
                        db.MarketSightDatasetHistories.Remove(history);
                    }
                    db.MarketSightDatasetExtractions.Remove(extraction);
                }
                db.MarketSightDatasets.Remove(dataset);
            }
            db.SaveChanges();
        }

        /// <summary>
        /// True when the client's stored integration settings are complete: its MarketSight
        /// account, the client credentials and an absolute base URL. MarketSight itself is not
        /// asked.
        /// </summary>
        public bool ValidateIntegration()
        {
            var client = Client;
            return !string.IsNullOrWhiteSpace(client.MarketSightId)
                && !string.IsNullOrWhiteSpace(client.MarketSightClientId)
                && !string.IsNullOrWhiteSpace(client.MarketSightClientSecret)
                && Uri.IsWellFormedUriString(client.MarketSightBaseUrl, UriKind.Absolute);
        }

        private Client Client => DataContext.System.GetClient(ClientId);

        private MarketSightProxy Proxy => proxy ?? (proxy = new MarketSightProxy(stateProvider, contextInfoProvider, sessionProvider, Client.MarketSightBaseUrl));

        private string GetToken()
        {
            var client = Client;
            var token = Proxy.ExecuteFormDataPostRequest<MarketSightToken>("token", null, new Dictionary<string, object>
            {
                { "grant_type", "client_credentials" },
                { "client_id", client.MarketSightClientId },
                { "client_secret", client.MarketSightClientSecret }
            });
            return token?.AccessToken;
        }

        [DataContract]
        private class MarketSightToken
        {
            [DataMember(Name = "access_token")]
            public string AccessToken { get; set; }
        }
    }

    /// <summary>
    /// A MarketSight user as sent to and returned by its users route.
    /// </summary>
    [DataContract]
    public class MarketSightUser
    {
        [DataMember(Name = "id")]
        public string Id { get; set; }

        [DataMember(Name = "userName")]
        public string UserName { get; set; }

        [DataMember(Name = "firstName")]
        public string FirstName { get; set; }

        [DataMember(Name = "lastName")]
        public string LastName { get; set; }

        [DataMember(Name = "email")]
        public string Email { get; set; }
    }
}
