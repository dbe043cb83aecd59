/*
 * Holds the latest node list and notifies subscribers whenever a non-empty list replaces it.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Torrira.Telephony.Dashboard.Core.Interfaces.Caching;
using Torrira.Telephony.Dashboard.Core.Model.API;

namespace Torrira.Telephony.Dashboard.Services.Caches
{
    /// <summary>
    /// The nodes cache
    /// </summary>
    public class NodesCache : INodesCache
    {
        private IEnumerable<Node> nodes;

        /// <inheritdoc/>
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        /// <summary>
        /// Create a new instance of the <see cref="NodesCache">cache</see>
        /// </summary>
        public NodesCache()
        {
            nodes = Enumerable.Empty<Node>();
        }

        ///<inheritdoc/>
        public IEnumerable<Node> GetAll()
        {
            // Returns an array copy, so callers are unaffected by a later Update.
            return nodes.ToArray();
        }

        ///<inheritdoc/>
        public void Update(IEnumerable<Node> nodes)
        {
            // A null or empty list is ignored, so once the cache is filled it can never be
            // emptied.
            if (nodes != null && nodes.Any())
            {
                this.nodes = nodes;
                // A sequence is not an IList, so this resolves to the single-item constructor, and
                // the whole sequence is reported as one changed item; the event fires only after
                // the field is replaced.
                CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, nodes));
            }
        }
    }
}
