/*
 * Adapts the DbSet<T> that a DbContext keeps for T into a repository. Each query member returns
 * that set, or a Where or OfType query built on it, so results are deferred queries that Entity
 * Framework translates and runs only when they are enumerated. Add and Remove change only what the
 * context tracks, and nothing reaches the store until the owning context saves. The untyped Add
 * and Remove overloads cast to T, so an object of another type throws InvalidCastException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace Evsano.Model
{
    public class DbContextRepository<T> : IRepository<T> where T : class
    {

        /// <summary>
        /// Taken once in the constructor and never replaced, so the repository stays tied to that
        /// one context for its whole life.
        /// </summary>
        protected DbSet<T> objectSet;

        public DbContextRepository(DbContext context)
        {
            objectSet = context.Set<T>();
        }

        /// <summary>
        /// Return objects of a different type e.g. domain objects, from the object set
        /// </summary>
        /// <typeparam name="TResult"></typeparam>
        /// <returns></returns>
        public IQueryable<TResult> OfType<TResult>()
        {
            return GetQueryableObjectSet().OfType<TResult>();
        }

        /// <summary>
        /// retrieve the ObjectSet as an IQueryable type.  Used here in the repository
        /// to support the <see>IQueryable</see> interface
        /// </summary>
        /// <returns></returns>
        private IQueryable<T> GetQueryableObjectSet()
        {
            return objectSet;
        }


        /// <summary>
        /// return objects as an IQueryable type.
        /// </summary>
        /// <returns></returns>
        public IQueryable<T> GetQueryable()
        {
            return GetQueryableObjectSet();
        }

        public IQueryable<T> FindAll()
        {
            return GetQueryableObjectSet();
        }


        public IQueryable<T> FindWhere(Expression<Func<T, bool>> _predicate)
        {
            // Where over IQueryable keeps the predicate as an expression tree, so it becomes part
            // of the database query rather than a filter applied in memory.
            return GetQueryableObjectSet().Where(_predicate);
        }

        public void Add(T _entity)
        {
            objectSet.Add(_entity);
        }

        public void Remove(T _entity)
        {
            objectSet.Remove(_entity);
        }

        /// <summary>
        /// DbSet.Create makes a new instance, a proxy where the context allows one, without adding
        /// it, so Add must still be called before saving.
        /// </summary>
        public T Create()
        {
            return objectSet.Create();
        }

        #region IRepository Members

        public IEnumerable<object> Entities
        {
            get { return GetQueryableObjectSet(); }
        }

        public void Add(object _entity)
        {
            Add((T)_entity);
        }

        public void Remove(object _entity)
        {
            Remove((T)_entity);
        }

        #endregion

        #region IQueryable Members

        public Type ElementType
        {
            // The IQueryable members forward to the set, so LINQ applied to the repository itself
            // composes onto the same Entity Framework provider.
            get { return this.GetQueryable().ElementType; }
        }

        public Expression Expression
        {
            get { return this.GetQueryable().Expression; }
        }

        public IQueryProvider Provider
        {
            get { return this.GetQueryableObjectSet().Provider; }
        }

        #endregion

        #region IEnumerable<T> Members

        public IEnumerator<T> GetEnumerator()
        {
            return this.GetQueryableObjectSet().GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetQueryableObjectSet().GetEnumerator();
        }

        #endregion

    }
}
