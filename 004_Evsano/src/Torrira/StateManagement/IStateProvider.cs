using System.Collections.Concurrent;

namespace Torrira.StateManagement
{
    /// <summary>
    /// Storage of state data (context, session, application) behind one interface.
    /// </summary>
    public interface IStateProvider
    {
        T GetValue<T>(string key);

        T GetValue<T>(string key, T defaultValue);

        /// <summary>A null value removes the key.</summary>
        void SetValue(string key, object value);

        void ClearState();
    }

    /// <summary>
    /// Identity of the caller: the client and user the current work runs for.
    /// </summary>
    public interface IContextInfoProvider
    {
        int ClientId { get; }

        int UserId { get; }
    }

    /// <summary>
    /// State held in memory by this process, used where no web context supplies one.
    /// </summary>
    public class InMemoryCacheProvider : IStateProvider
    {
        private readonly ConcurrentDictionary<string, object> values = new ConcurrentDictionary<string, object>();

        public T GetValue<T>(string key)
        {
            return GetValue<T>(key, default(T));
        }

        public T GetValue<T>(string key, T defaultValue)
        {
            object value;
            return values.TryGetValue(key, out value) && value != null ? (T)value : defaultValue;
        }

        public void SetValue(string key, object value)
        {
            object removed;
            if (value == null)
                values.TryRemove(key, out removed);
            else
                values[key] = value;
        }

        public void ClearState()
        {
            values.Clear();
        }
    }

    /// <summary>
    /// Context information where no identity is known: client and user 0.
    /// </summary>
    public class InMemoryContextInfoProvider : IContextInfoProvider
    {
        public int ClientId { get; set; }

        public int UserId { get; set; }
    }
}
