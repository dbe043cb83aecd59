using System;

namespace Evsano.Data.CacheManager
{
    /// <summary>
    /// Provides an abstraction layer over concrete caching actions, allowing for a more iterative implementation
    /// </summary>
    public interface ICacheManager
    {
        /// <summary>
        /// Invalidate the cache with the specified key
        /// </summary>
        /// <param name="key"></param>
        void InvalidateCache(string key);

        /// <summary>
        /// Gets the result from the cache, if the key does not exist returns false with a default result value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        bool TryGetResultFromCache<T>(string key, out T result);

        /// <summary>
        /// Saves the specified result to the cache with the specified key
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key"></param>
        /// <param name="result"></param>
        void SaveResultToCache<T>(string key, T result);

        /// <summary>
        /// Retrieves the result from the cache or generates a new result to save to cache. 
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key"></param>
        /// <param name="computationFunction"></param>
        /// <returns></returns>
        T RetrieveOrGenerateCacheResult<T>(string key, Func<string, T> computationFunction);
    }
}
