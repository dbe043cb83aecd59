using System;
using System.Collections;
using System.Web;
using System.Web.Caching;
using Evsano.API.SurveyEngine;
using Torrira.StateManagement;
using System.Collections.Generic;

namespace Torrira.SurveyEngine.SessionStateManagement
{
    /// <summary>
    /// Keeps values in the application-wide cache with a sliding expiry, and tracks the keys of
    /// cached projects so ClearState can drop them.
    /// </summary>
    public class DataCollectionProjectCacheProvider : IStateProvider
    {
        #region Private Fields

        /// <summary>
        /// Sliding expiry window in seconds for every entry added here.
        /// </summary>
        private int duration;
        private List<string> cachedProjectKeys;
        private object syncObject;

        #endregion

        #region Constructors

        public DataCollectionProjectCacheProvider(int _duration)
        {
            this.duration = _duration;
            this.cachedProjectKeys = new List<string>();
            this.syncObject = new object();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Get the session value stored in the current context
        /// </summary>
        /// <param name="_key"></param>
        /// <returns>Session value</returns>
        public T GetValue<T>(string _key)
        {
            return (T)HttpRuntime.Cache[_key];
        }

        /// <summary>
        /// Get the session value stored in the current context
        /// </summary>
        /// <param name="_key"></param>
        /// <param name="_defaultValue">Default value to return if key not found.</param>
        /// <returns>Session value or default value passed in the param</returns>
        public T GetValue<T>(string _key, T _defaultValue)
        {
            T value = (T)HttpRuntime.Cache[_key];
            if (value == null)
            {
                return _defaultValue;
            }
            return value;
        }

        /// <summary>
        /// Set the session value stored in the current context
        /// </summary>
        /// <param name="_key"></param>
        /// <param name="_value"></param>
        public void SetValue(string _key, object _value)
        {
            // Storing null deletes the key, and for a project the removal callback then drops it
            // from cachedProjectKeys.
            if (_value == null)
            {
                HttpRuntime.Cache.Remove(_key);
            }
            else if (_value is IProjectBase == false)
            {
                // Only a new key gets the sliding expiry; replacing an existing value goes through
                // the indexer instead.
                if (HttpRuntime.Cache[_key] == null)
                {
                    // adding new stuff to the cache.
                    HttpRuntime.Cache.Add(_key, _value, null, Cache.NoAbsoluteExpiration,
                    new TimeSpan(00, 00, duration), CacheItemPriority.Normal, null);
                }
                else
                {
                    HttpRuntime.Cache[_key] = _value;
                }
            }
            else
            {
                // Projects get a removal callback so their key leaves cachedProjectKeys whenever
                // the cache drops them, whether by expiry, removal or memory pressure.
                HttpRuntime.Cache.Add(_key, _value, null, Cache.NoAbsoluteExpiration,
                   new TimeSpan(00, 00, duration), CacheItemPriority.Normal, ProjectUnloadingFromCache);
                cachedProjectKeys.Add(_key);
            }
        }

        /// <summary>
        /// Gets IDictionaryEnumerator for the projects stored in Application Cache.
        /// </summary>
        /// <returns></returns>
        public IDictionaryEnumerator GetCacheEnumerator()
        {
            // Enumerates the whole application cache, not only projects.
            return HttpRuntime.Cache.GetEnumerator();
        }
        /// <summary>
        /// Call Back when item is removed from cache.
        /// </summary>
        /// <param name="_key"></param>
        /// <param name="_value"></param>
        /// <param name="_reason"></param>
        private void ProjectUnloadingFromCache(string _key, object _value, CacheItemRemovedReason _reason)
        {
            // Only project entries are tracked, so other removals leave the list as it is.
            if (_value is IProjectBase)
            {
                cachedProjectKeys.Remove(_key);
            }
        }
        #endregion

        /// <summary>
        /// Removes only tracked project entries; other values set here stay until they expire.
        /// </summary>
        public void ClearState()
        {
            foreach (var cachedProjectKey in cachedProjectKeys)
            {
                HttpRuntime.Cache.Remove(cachedProjectKey);
            }
            cachedProjectKeys.Clear();
        }
    }
}
