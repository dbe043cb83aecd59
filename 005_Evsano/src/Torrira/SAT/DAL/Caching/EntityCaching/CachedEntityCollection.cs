using Evsano.API.Entities;
using System;
using System.Collections.Generic;

namespace Torrira.SAT.DAL.Caching.EntityCaching
{
    /// <summary>
    /// List of cached entities built from a source collection, taking each entry from the cache
    /// when it is already there.
    /// </summary>
    public class CachedEntityCollection<I, T> : List<T> where I : IEntity
        where T : I
    {
        /// <summary>
        /// Initializes a new cached entity collection. This constructor will try to find each entity in the cache
        /// and if no entity is found it will load the entity from database and store it into cache as well.
        /// 
        /// Note: _CacheLoadingFunction must implement a function that loads a specific type of entity from cache
        /// and _CachingFunction must implement a function that instantiate a new cached entity version of the input
        /// entity object otherwise this constructor will throw an exception
        /// </summary>
        /// <param name="_objectCollection"></param>
        public CachedEntityCollection(IEnumerable<I> _objectCollection, Func<int, I> _CacheLoadingFunction,
                                        Func<I, I> _CachingFunction)
        {
            foreach (I entity in _objectCollection)
            {
                this.Add(GetValue(entity, _CacheLoadingFunction, _CachingFunction));
            }
        }
        /// <summary>
        /// Looks the entity up by Id through the loading function and builds a new copy only when
        /// that returns null. The cast to T throws InvalidCastException if the result is not a T.
        /// </summary>
        public T GetValue(I _entityToCache, Func<int, I> _CacheLoadingFunction, Func<I, I> _CachingFunction)
        {
            I entity = _CacheLoadingFunction.Invoke(_entityToCache.Id);

            if (entity == null)
            {
                // The caching function is expected to store the new copy too; nothing here adds it
                // to the cache.
                entity = _CachingFunction.Invoke(_entityToCache);
            
            }
            return (T)entity;
        }


    }

}
