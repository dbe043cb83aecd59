/*
 * Stores state in the ASP.NET session of the current request. Reads tolerate a missing context or
 * session and return the default, but writes and ClearState need both to exist.
 */
using System.Web;
using Torrira.StateManagement;

namespace Evsano.Framework.StateManagement
{    
    /// <summary>
    ///     Simple implementation of a <see cref="IStateProvider">state provider</see> that uses the HttpContext.Current.Session 
    ///     to store state data.  
    /// </summary>
    public class SessionStateProvider : IStateProvider
    {
        public SessionStateProvider()
        {
            
        }
        
        public T GetValue<T>(string _sessionKey)
        {
            return GetValue<T>(_sessionKey, default(T));
        }

        public T GetValue<T>(string _sessionKey, T _defaultValue)
        {
            var session = HttpContext.Current?.Session;
            if (session != null)
            {
                object value = session[_sessionKey];
                if (value != null)
                {
                    // Direct cast: a stored value of another type throws InvalidCastException.
                    return (T) value;
                }
            }

            return _defaultValue;
        }

        public void SetValue(string _sessionKey, object _value)
        {
            // Null removes the key instead of storing null.
            if (_value == null)
            {
                HttpContext.Current.Session.Remove(_sessionKey);
            }
            else
            {
                HttpContext.Current.Session[_sessionKey] = _value;
            }
        }

        public void ClearState()
        {
            HttpContext.Current.Session.Clear();
        }
    }
}
