/*
 * Cache contract: add items one at a time and read them all back.
 */
using System.Collections.Generic;

namespace Torrira.Telephony.Dashboard.Core.Interfaces.Caching
{
    public interface ICache<T>
    {
        void Add(T item);

        IEnumerable<T> GetAll();
    }
}
