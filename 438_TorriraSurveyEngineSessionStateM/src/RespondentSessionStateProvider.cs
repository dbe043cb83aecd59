using System.Web;
using Torrira.StateManagement;
using System.Web.SessionState;

namespace Torrira.SurveyEngine.SessionStateManagement
{
    /// <summary>
    /// Stores values in the ASP.NET session of the current respondent.
    /// </summary>
    public class RespondentSessionStateProvider : IStateProvider
    {
        public RespondentSessionStateProvider()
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
            // Reads tolerate a missing context or session by returning the default.
            if (HttpContext.Current != null)
            {
                HttpSessionState session = HttpContext.Current.Session;
                if (session != null)
                {
                    object value = session[_sessionKey];
                    if (value != null)
                    {
                        return (T)value;
                    }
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
            // Unlike GetValue, this needs a current context with session state enabled, and throws
            // a NullReferenceException without them.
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
            // Empties the whole session, including values set by other code.
            HttpContext.Current.Session.Clear();

        }
    }
}
