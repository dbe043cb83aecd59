/*
 * Holds the entities of one type in a HashSet and answers every query with a LINQ-to-Objects view
 * over that same set, so a query sees the contents at the time it is enumerated. Add and Remove
 * raise EntityAdded or EntityRemoved only when the set really changed. Adding an entity already
 * present, or removing one that is absent, raises nothing. InMemoryEntityEventArgs carries the
 * affected entity to listeners.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Evsano.Model
{
    public class InMemoryEntityEventArgs : EventArgs
    {
        public object Entity
        {
            get;
            set;
        }
    }

    public class InMemoryRepository<T> : IRepository<T> where T : class
    {
        private readonly HashSet<T> set;
        /// <summary>
        /// AsQueryable wraps the set without copying it, so later adds and removes show up in
        /// queries built from this field.
        /// </summary>
        private readonly IQueryable<T> queryableSet;

        public InMemoryRepository()
        {
            set = new HashSet<T>();
            queryableSet = set.AsQueryable();
        }

        public event EventHandler<InMemoryEntityEventArgs> EntityAdded;
        public event EventHandler<InMemoryEntityEventArgs> EntityRemoved;

        public IQueryable<T> GetQueryable()
        {
            return queryableSet;
        }

        public IQueryable<TResult> OfType<TResult>()
        {
            return queryableSet.OfType<TResult>();
        }

        #region IRepository<T> Members

        public IQueryable<T> FindAll()
        {
            return queryableSet;
        }

        public IQueryable<T> FindWhere(Expression<Func<T, bool>> _predicate)
        {
            return queryableSet.Where(_predicate);
        }

        public void Add(T _entity)
        {
            if(set.Add(_entity) && EntityAdded != null)
                EntityAdded(this, new InMemoryEntityEventArgs { Entity = _entity });
        }

        public void Remove(T _entity)
        {
            if(set.Remove(_entity) && EntityRemoved != null)
                EntityRemoved(this, new InMemoryEntityEventArgs { Entity = _entity });
        }

        /// <summary>
        /// HashSet files each item under the hash code it had when it was added, and if that code
        /// changes afterwards, Contains and Remove can miss the item. Clearing and re-adding every
        /// item files each one under its current code. Because this bypasses Add, no events are
        /// raised.
        /// </summary>
        public void ReHash()
        {
            T[] oldSet = set.ToArray();
            set.Clear();
            foreach (T oldItem in oldSet)
                set.Add(oldItem);
        }

        #endregion

        #region IRepository Members

        IEnumerable<object> IRepository.Entities
        {
            get { return set; }
        }

        void IRepository.Add(object _entity)
        {
            Add((T)_entity);
        }

        void IRepository.Remove(object _entity)
        {
            Remove((T)_entity);
        }

        #endregion

        #region IQueryable Members

        public Type ElementType
        {
            get { return GetQueryable().ElementType; }
        }

        public Expression Expression
        {
            get { return GetQueryable().Expression; }
        }

        public IQueryProvider Provider
        {
            get { return GetQueryable().Provider; }
        }

        public IEnumerator<T> GetEnumerator()
        {
            return queryableSet.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return queryableSet.GetEnumerator();
        }
        #endregion
    }
}
