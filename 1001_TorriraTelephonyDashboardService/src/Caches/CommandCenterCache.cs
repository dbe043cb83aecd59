using System.Collections.Generic;
using System.Linq;
using Torrira.Telephony.Dashboard.Core.Interfaces.Caching;

namespace Torrira.Telephony.Dashboard.Services.Caches
{
    /// <summary>
    /// A CommandCenterCache
    /// </summary>
    /// <typeparam name="T">Command Center object type</typeparam>
    public class CommandCenterCache<T> : ICommandCenterCache<T>
    {
        /// <summary>
        /// This holds the reference passed to Update. A lazy query is re-run on every GetAll.
        /// </summary>
        private IEnumerable<T> items;

        /// <summary>
        /// Create a new instance of the <see cref="CommandCenterCache{T}">Repository</see>
        /// </summary>
        public CommandCenterCache()
        {
            items = Enumerable.Empty<T>();
        }

        ///<inheritdoc/>
        public IEnumerable<T> GetAll()
        {
            return items.ToArray();
        }

        ///<inheritdoc/>
        public void Update(IEnumerable<T> items)
        {
            // Null or empty input is ignored, so the last non-empty set stays cached.
            if (items != null && items.Any())
            {
                this.items = items;
            }
        }
    }
}
