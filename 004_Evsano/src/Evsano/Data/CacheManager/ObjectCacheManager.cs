/*
 * Implements the cache-manager contract over an injected ObjectCache and applies one shared
 * CacheItemPolicy to every entry it writes. Reads use GetCacheItem, so a hit is decided by the
 * entry being present. RetrieveOrGenerateCacheResult computes a value only on a miss.
 */
using System;
using System.Runtime.Caching;

namespace Evsano.Data.CacheManager
{
   public class ObjectCacheManager : ICacheManager
   {
      private readonly ObjectCache cache;
      private readonly CacheItemPolicy policy;

      public ObjectCacheManager(ObjectCache cache, CacheItemPolicy policy)
      {
         this.cache = cache;
         this.policy = policy;
      }

      public void InvalidateCache(string key)
      {
         this.cache.Remove(key);
      }

      public bool TryGetResultFromCache<T>(string key, out T result)
      {
         var cachItem = this.cache.GetCacheItem(key);
         if( cachItem != null )
         {
            // The stored value is cast to T, so the caller must ask with the type that was saved
            // under this key.
            result = (T)cachItem.Value;
            return true;
         }

         result = default(T);
         return false;
      }

      public void SaveResultToCache<T>(string key, T result)
      {
         this.cache.Set(key, result, this.policy);
      }

      public T RetrieveOrGenerateCacheResult<T>(string key, Func<string, T> computationFunction)
      {
         T result;
         if( !this.TryGetResultFromCache(key, out result) )
         {
            result = computationFunction.Invoke(key);
            // AddOrGetExisting leaves an entry already stored under the key in place, yet this
            // call still returns its own freshly computed result.
            this.cache.AddOrGetExisting(key, result, this.policy);
         }

         return result;
      }
   }
}
