using System.Collections.Generic;

namespace Torrira.Telephony.Dashboard.Core.Interfaces.Caching
{
    public interface ICommandCenterCache<T>
    {
        /// <summary>
        /// Updates the underlying cached items.
        /// </summary>
        /// <param name="items"></param>
        void Update(IEnumerable<T> items);

        /// <summary>
        /// Gets all the cached items.
        /// </summary>
        /// <returns></returns>
        IEnumerable<T> GetAll();
    }
}
