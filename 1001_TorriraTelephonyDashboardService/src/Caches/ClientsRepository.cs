/*
 * Stores items of type T by name in a plain dictionary. A later Add under an existing name
 * replaces the earlier item.
 */
using System.Collections.Generic;
using System.Linq;
using Torrira.Telephony.Dashboard.Core.Interfaces.Caching;

namespace Torrira.Telephony.Dashboard.Services.Caches
{
    /// <summary>
    /// A ClientsRepository
    /// </summary>
    public class ClientsRepository<T> : IClientsRepository<T>
    {
        private readonly IDictionary<string, T> servers;

        /// <summary>
        /// Create a new instance of the <see cref="ClientsRepository{T}">repository</see>
        /// </summary>
        public ClientsRepository()
        {
            servers = new Dictionary<string, T>();
        }

        ///<inheritdoc/>
        public void Add(string name, T server)
        {
            // The indexer assignment overwrites an existing name instead of throwing.
            servers[name] = server;
        }

        ///<inheritdoc/>
        public bool Contains(string name)
        {
            return servers.ContainsKey(name);
        }

        ///<inheritdoc/>
        public T Get(string name)
        {
            // Throws KeyNotFoundException for an unknown name, so check Contains first.
            return servers[name];
        }

        ///<inheritdoc/>
        public IEnumerable<T> GetAll()
        {
            // Copies the values into an array, so later Add or Clear calls do not change what
            // callers already hold.
            return servers.Values.ToArray();
        }

        ///<inheritdoc/>
        public void Clear()
        {
            servers.Clear();
        }
    }
}
