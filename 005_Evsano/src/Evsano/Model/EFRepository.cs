/*
 * Adapts an ObjectContext's ObjectSet<T> into a repository with the same members as the
 * DbContext-based one. Queries return the set, or Where and OfType queries built on it, and run
 * only when enumerated. Add and Remove map to AddObject and DeleteObject, which mark the entity
 * Added or Deleted in the context's state manager, and the store changes only when the context
 * saves. Create uses CreateObject, which can return a change-tracking proxy instead of a plain
 * instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Objects;
using System.Linq.Expressions;
using System.Linq;

namespace Evsano.Model
{
    public class EFRepository<T> : IRepository<T> where T : class
    {

        #region Private variables and constructor

        /// <summary>
        /// actual EF object set representing the table rows in memory
        /// </summary>
        protected ObjectSet<T> objectSet;

        public EFRepository(
            ObjectContext context
            )
        {
            // CreateObjectSet<T> needs T to map to exactly one entity set in the context's model
            // and throws otherwise.
            this.objectSet = context.CreateObjectSet<T>();

        }

        #endregion

        /// <summary>
        /// Return objects of a different type e.g. domain objects, from the object set
        /// </summary>
        /// <typeparam name="TResult"></typeparam>
        /// <returns></returns>
        public IQueryable<TResult> OfType<TResult>()
        {
            return this.GetQueryableObjectSet().OfType<TResult>();
        }

        /// <summary>
        /// retrieve the ObjectSet as an IQueryable type.  Used here in the repository
        /// to support the <see>IQueryable</see> interface
        /// </summary>
        /// <returns></returns>
        private IQueryable<T> GetQueryableObjectSet()
        {
            return this.objectSet;
        }


        /// <summary>
        /// return objects as an IQueryable type.
        /// </summary>
        /// <returns></returns>
        public IQueryable<T> GetQueryable()
        {
            return this.GetQueryableObjectSet();
        }

        public IQueryable<T> FindAll()
        {
            return GetQueryableObjectSet();
        }


        public IQueryable<T> FindWhere(Expression<Func<T, bool>> _predicate)
        {
            return GetQueryableObjectSet().Where(_predicate);
        }

        public void Add(T _entity)
        {
            objectSet.AddObject(_entity);
        }

        public void Remove(T _entity)
        {
            // DeleteObject needs the entity to be tracked by this context, and a detached entity
            // throws InvalidOperationException.
            objectSet.DeleteObject(_entity);
        }

        public T Create()
        {
            return objectSet.CreateObject();
        }

        #region IRepository Members

        public IEnumerable<object> Entities
        {
            get { return GetQueryableObjectSet(); }
        }

        public void Add(object _entity)
        {
            // Callers of the untyped interface must pass a T or a subtype of it, or the cast
            // throws InvalidCastException.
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
            get { return this.GetQueryable().ElementType; }
        }

        public Expression Expression
        {
            get { return this.GetQueryable().Expression; }
        }

        public IQueryProvider Provider
        {
            // Exposing the set's own provider lets LINQ operators applied to the repository build
            // Entity Framework queries.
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
