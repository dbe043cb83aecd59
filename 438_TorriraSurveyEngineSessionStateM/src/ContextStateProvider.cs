using Torrira.StateManagement;
using System.Web;

namespace Torrira.SurveyEngine.SessionStateManagement
{
    /// <summary>
    /// Stores values in HttpContext.Items, so they last for a single request only.
    /// </summary>
    public class ContextStateProvider:IStateProvider
    {
        public ContextStateProvider()
        {
        }

        /// <summary>
        /// Get the session value stored in the current context
        /// </summary>
        /// <param name="_sessionKey">Session key</param>
        /// <returns> object</returns>
        public T GetValue<T>(string _sessionKey)
        {
            return GetValue(_sessionKey, default(T));
        }

        /// <summary>
        /// Get the session value stored in the current context
        /// </summary>
        /// <param name="_sessionKey">Session key</param>
        /// <param name="_defaultValue">Default value to return if sessionKey  not found.</param>
        /// <returns>Session value or default value passed in the param</returns>
        public T GetValue<T>(string _sessionKey, T _defaultValue)
        {
            // With no current request, reads return the default and writes are ignored.
            if (HttpContext.Current != null)
            {
                object value = HttpContext.Current.Items[_sessionKey];
                if (value != null)
                {
                    return (T)value;
                }
            }

            return _defaultValue;
        }

        /// <summary>
        /// Set the session value stored in the current context
        /// </summary>
        /// <param name="_sessionKey">Session key</param>
        /// <param name="_value">Session value</param>
        public void SetValue(string _sessionKey, object _value)
        {
            if (HttpContext.Current != null)
            {
                if (_value == null)
                {
                    // Storing null deletes the key instead of keeping a null entry.
                    HttpContext.Current.Items.Remove(_sessionKey);
                }
                else
                {
                    HttpContext.Current.Items[_sessionKey] = _value;
                }
            }
        }

        /// <summary>
        /// Nothing to clear, since Items is discarded at the end of the request.
        /// </summary>
        public void ClearState()
        {
           
        }
    }
}
