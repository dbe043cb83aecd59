/*
 * Thread-safe in-memory store with two levels: values are grouped by the Group enum, then by
 * string key. Add creates a group's inner dictionary on first use and overwrites any existing key.
 * Get returns null, cast to T, when the group or key is missing.
 */
using System.Collections.Concurrent;

namespace Torrira.SurveyEngine.BLL.Caching
{
    public class ProjectDataCache
    {
        private readonly ConcurrentDictionary<Group, ConcurrentDictionary<string, object>> internalCache;

        public ProjectDataCache()
        {
            this.internalCache = new ConcurrentDictionary<Group, ConcurrentDictionary<string, object>>();
        }

        public enum Group
        {
            ClientSkipLogic
        }

        public void Add<T>(Group group, string key, T value)
        {
            // GetOrAdd creates the group's dictionary lazily; AddOrUpdate replaces an old value
            // with the new one.
            this.internalCache
                .GetOrAdd(group, (g) => new ConcurrentDictionary<string, object>())
                .AddOrUpdate(key, value, (k, oldvalue) => value);
        }

        public T Get<T>(Group group, string key)
        {
            object value = null;
            ConcurrentDictionary<string, object> groupValue = null;

            this.internalCache.TryGetValue(group, out groupValue);

            if (groupValue != null)
            {
                groupValue.TryGetValue(key, out value);
            }

            // Casting a missing (null) value gives null for reference and nullable types, but
            // throws NullReferenceException when T is a non-nullable value type.
            return (T)value;
        }
    }
}
