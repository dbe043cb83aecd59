using System;
using Torrira.StateManagement;
using System.Web;

namespace Torrira.SurveyEngine.SessionStateManagement
{
    /// <summary>
    /// Provides a mechanism to store values in the cache of the current web context
    /// </summary>
    public class CacheStateProvider : IStateProvider
    {
        /// <summary>
        /// Expiration time of the cached values
        /// </summary>
        private int expirationTimeInSeconds;
        /// <summary>
        /// SlidingExpiration
        /// </summary>
        private bool slidingExpiration;
        /// <summary>
        /// Create a new instance
        /// </summary>
        public CacheStateProvider(int expirationTimeInSeconds, bool slidingExpiration)
        {
            // Seconds. Used as the sliding window when slidingExpiration is true, otherwise as a
            // fixed lifetime counted from SetValue.
            this.expirationTimeInSeconds = expirationTimeInSeconds;
            this.slidingExpiration = slidingExpiration;
        }

        /// <summary>
        /// Get the session value stored in the current context
        /// </summary>
        /// <param name="_sessionKey">Session key</param>
        /// <returns> object</returns>
        public T GetValue<T>(string _sessionKey)
        {
            return (GetValue<T>(_sessionKey, default(T)));
        }

        /// <summary>
        /// Get the session value stored in the current context
        /// </summary>
        /// <param name="_sessionKey">Session key</param>
        /// <param name="_defaultValue">Default value to return if sessionKey  not found.</param>
        /// <returns>Session value or default value passed in the param</returns>
        public T GetValue<T>(string _sessionKey, T _defaultValue)
        {
            // Outside a request there is no context, so reads fall back to the default instead of
            // throwing.
            if (HttpContext.Current != null && HttpContext.Current.Cache != null)
            {
                object value = HttpContext.Current.Cache[_sessionKey];
                if (value != null)
                {
                    // Entries live in the application-wide cache, so a key is visible to every
                    // request, not only to the respondent who set it.
                    return (T)value;
                }
            }

            return _defaultValue;
        }

        /// <summary>
        /// Set the session value stored in the current context
        /// </summary>
        /// <param name="key">Session key</param>
        /// <param name="value">Session value</param>
        public void SetValue(string key, object value)
        {
            if (HttpContext.Current != null && HttpContext.Current.Cache != null)
            {
                if (value == null)
                {
                    // Storing null is the way to delete a key.
                    HttpContext.Current.Cache.Remove(key);
                }
                else
                {
                    if (slidingExpiration == true)
                    {
                        // Cache.Add leaves an existing entry under the same key in place. With 600
                        // seconds, the entry is dropped after ten minutes without a read.
                        HttpContext.Current.Cache.Add(key, value, null,
                            System.Web.Caching.Cache.NoAbsoluteExpiration,
                            new TimeSpan(0, 0, expirationTimeInSeconds), System.Web.Caching.CacheItemPriority.Normal, null);
                    }
                    else
                    {
                        // With 600 seconds, the entry is dropped ten minutes after it was added,
                        // however often it is read.
                        HttpContext.Current.Cache.Add(key, value, null,
                           DateTime.Now.AddSeconds(expirationTimeInSeconds),
                           System.Web.Caching.Cache.NoSlidingExpiration, System.Web.Caching.CacheItemPriority.Normal, null);
                    }
                }
            }
        }

        /// <summary>
        /// Cached entries are left to expire on their own.
        /// </summary>
        public void ClearState()
        {
        }
    }
}
