/*
 * Caches values in the application-wide HttpRuntime cache and keeps each instance's entries apart
 * by prefixing keys with a bucket name. Entries expire at an absolute time Delay after being
 * saved, five minutes unless changed, with no sliding expiration. Null results are stored as
 * DBNull, so a cached null still counts as a hit.
 */
using System;
using System.Web;

namespace Evsano.Data.CacheManager
{
   public class WebCacheManager : ICacheManager
   {
      public WebCacheManager()
         : this(null)
      {
      }

      public WebCacheManager(string cacheBucket)
      {
         Delay = TimeSpan.FromMinutes(5);
         CacheBucket = cacheBucket ?? string.Empty;
      }

      private string CacheBucket { get; set; }

      private System.Web.Caching.Cache Cache
      {
         get { return HttpRuntime.Cache; }
      }

      private string GetFullKey(string key)
      {
         // Bucket "users" and key "42" give "$users$42"; a null bucket becomes empty and gives
         // "$$42".
         return $"${CacheBucket ?? string.Empty}${key}";
      }

      public TimeSpan Delay
      {
         get;
         set;
      }

      public void InvalidateCache(string key)
      {
         Cache.Remove(GetFullKey(key));
      }

      public bool TryGetResultFromCache<T>(string key, out T result)
      {
         object value = Cache[GetFullKey(key)];

         if( value == null )
         {
            result = default(T);
            return false;
         }
         // The DBNull placeholder written by SaveResultToCache reads back as default(T) with true,
         // so RetrieveOrGenerateCacheResult does not recompute a null result.
         if( value is DBNull )
         {
            result = default(T);
         }
         else
         {
            result = (T)value;
         }
         return true;
      }

      public void SaveResultToCache<T>(string key, T result)
      {
         object tmp = result != null ? (object)result : DBNull.Value;

         // The expiry is fixed when the entry is saved; reading the entry does not extend it.
         Cache.Insert(GetFullKey(key), tmp, null, DateTime.Now.Add(Delay), System.Web.Caching.Cache.NoSlidingExpiration);
      }


      public T RetrieveOrGenerateCacheResult<T>(string key, Func<string, T> computationFunction)
      {
         T result;
         if( !this.TryGetResultFromCache(key, out result) )
         {
            result = computationFunction.Invoke(key);
            this.SaveResultToCache(key, result);
         }

         return result;
      }
   }
}
