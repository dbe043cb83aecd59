/*
 * Holds one Client per client id for the whole process, creating each on first request from client
 * data loaded through a ClientDataManager. Initialize must run before Current, which otherwise
 * throws; calling Initialize again replaces the earlier instance along with its clients.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.Caching;
using Evsano.Data;
using Evsano.Data.CacheManager;
using Torrira.StateManagement;
using Torrira.SurveyEngine.DAL;
using Torrira.SurveyEngine.DAL.Client;

namespace Torrira.SurveyEngine.BLL.ClientManagement
{
    public class ClientManager
    {
        private static ClientManager current;

        public static void Initialize(IStateProvider surveyIdsCache, int providersCacheExpiration)
        {
            current = new ClientManager(
                new ClientDataManager(new EvsanoDataSource()),
                surveyIdsCache, providersCacheExpiration);
        }

        public static ClientManager Current
        {
            get
            {
                if (current == null)
                {
                    throw new InvalidOperationException("ClientManager is not initialized");
                }

                return current;
            }
        }

        private IClientDataManager clientDataManager;

        private readonly ConcurrentDictionary<int, Client> clients;

        private IStateProvider surveyIdsCache;
        private int providersCacheExpiration;

        private ClientManager(IClientDataManager clientDataManager,
            IStateProvider surveyIdsCache, int providersCacheExpiration)
        {
            this.clientDataManager = clientDataManager;
            this.clients = new ConcurrentDictionary<int, Client>();
            this.surveyIdsCache = surveyIdsCache;
            this.providersCacheExpiration = providersCacheExpiration;
        }

        /// <summary>
        /// GetOrAdd may call CreateClient more than once for the same id under contention, but
        /// every caller gets the one Client that was stored.
        /// </summary>
        public Client GetClient(int clientId)
        {
            return this.clients.GetOrAdd(clientId, CreateClient);
        }

        /// <summary>
        /// Each client gets its own named MemoryCache with a sliding expiration of
        /// providersCacheExpiration seconds; for example, 300 drops an item after five minutes
        /// without access. That cache backs the SqlClientDataSource, while the survey id state
        /// provider is the same one for every client.
        /// </summary>
        private Client CreateClient(int clientId)
        {
            var dsClient = this.clientDataManager.GetClient(clientId);
            var cm = new MemoryCache(string.Format("{0}_{1}", "Client", clientId));

            var policy = new CacheItemPolicy
            {
                SlidingExpiration = TimeSpan.FromSeconds(this.providersCacheExpiration)
            };

            ICacheManager _surveyCacheManager = new ObjectCacheManager(cm, policy);

            return new Client(dsClient, new SqlClientDataSource(clientId, _surveyCacheManager), this.surveyIdsCache);
        }
    }
}
