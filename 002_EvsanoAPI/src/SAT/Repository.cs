/*
 * Declares an untyped repository over IEntity and a typed version over T. The typed version adds
 * IQueryable access and predicate filtering, so callers can compose queries before running them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Evsano.API.Entities;


namespace Evsano.API.SAT
{
    /// <summary>
    /// Interface repository.
    /// </summary>
    public interface IRepository
    {
        IEntity FindById(int id);
        void Add(IEntity _entity);
        void Remove(IEntity _entity);
        IEnumerable<IEntity> Entities { get; }
    }

    /// <summary>
    /// Typed extension of the repository interface.
    /// </summary>
    public interface IRepository<T> : IRepository where T : IEntity
    {
        IQueryable<T> GetQueryable();
        IQueryable<TResult> OfType<TResult>();

        IQueryable<T> FindAll();
        IQueryable<T> FindWhere(Expression<Func<T, bool>> _predicate);
        /// <summary>
        /// The new keyword hides the untyped FindById so typed callers get T back, and an
        /// implementation must still provide both members.
        /// </summary>
        new T FindById(int id);
        void Add(T _entity);
        void Remove(T _entity);
    }
}
