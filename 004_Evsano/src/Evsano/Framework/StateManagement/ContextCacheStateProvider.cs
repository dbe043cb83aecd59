/*
 * Stores state in the ASP.NET application cache of the current request. Each entry expires either
 * at a fixed time or after a period without access, as chosen at construction. Outside an HTTP
 * request there is no cache, so reads return the default and writes are ignored.
 */
using System;
using Torrira.StateManagement;
using System.Web;
using Evsano.Framework.Configuration;
using System.Web.Caching;

namespace Evsano.Framework.StateManagement
{
    /// <summary>
    ///     Simple implementation of a <see cref="IStateProvider">state provider</see> that uses the HttpContext.Current.Cache 
    ///     to store state data.  
    /// </summary>
    public class ContextCacheStateProvider
        : IStateProvider
    {
        private ContextCacheStateProviderExpiration expiration;

        public ContextCacheStateProvider(ContextCacheStateProviderExpiration expiration)
        {
            this.expiration = expiration;
        }

        public T GetValue<T>(string key)
        {
            return GetValue<T>(key, default(T));
        }

        private Cache Cache
        {
            get
            {
                if ( HttpContext.Current == null )
                {
                    return null;
                }
                else
                {
                    return HttpContext.Current.Cache;
                }
            }
        } 

        public T GetValue<T>(string key, T defaultValue)
        {
            if ( Cache == null )
                return defaultValue;

            if ( Cache[key] == null )
                return defaultValue;

            // The stored object is cast directly, so a value of another type raises
            // InvalidCastException.
            return (T)Cache[key];
        }

        public void SetValue(string key, object value)
        {
            if ( Cache != null )
            {
                // A null value removes the entry. ApplicationCache.Invalidate relies on this to
                // clear keys.
                if ( value == null )
                {
                    Cache.Remove(key);
                }
                
                if ( value != null )
                {                    
                    // In Absolute mode the entry expires at now plus
                    // DefaultCachingAbsoluteExpiration minutes (5 if unset) and never slides. In
                    // Sliding mode it expires after DefaultCachingSlidingExpiration minutes (10 if
                    // unset) without access and has no absolute time.
                    DateTime absoluteExpiration = expiration == ContextCacheStateProviderExpiration.Absolute
                        ? DateTime.Now.AddMinutes(((IConfiguration)ConfigManager.ApplicationConfig).GetInt("DefaultCachingAbsoluteExpiration", 5))
                        : System.Web.Caching.Cache.NoAbsoluteExpiration;
                    TimeSpan slidingExpiration = expiration == ContextCacheStateProviderExpiration.Sliding
                        ? new TimeSpan(0, ((IConfiguration)ConfigManager.ApplicationConfig).GetInt("DefaultCachingSlidingExpiration", 10), 0)
                        : System.Web.Caching.Cache.NoSlidingExpiration;

                    // Cache.Add leaves an entry that already exists under the key in place, so
                    // changing a stored value takes a null write first.
                    Cache.Add(key, value, null, absoluteExpiration, slidingExpiration, CacheItemPriority.Normal, null);
                }
            }
        }

        public void ClearState()
        {
            //NOOP
        }
    }
}
