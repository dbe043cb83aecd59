/*
 * Store of clients keyed by name, with add, presence check, lookup, full listing and clearing.
 */
using System.Collections.Generic;

namespace Torrira.Telephony.Dashboard.Core.Interfaces.Caching
{
    public interface IClientsRepository<T>
    {
        void Add(string name, T server);

        bool Contains(string name);

        T Get(string name);

        IEnumerable<T> GetAll();

        void Clear();
    }
}
