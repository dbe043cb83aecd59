/*
 * Declares repository contracts: an untyped base that adds, removes and lists entities as objects,
 * and a generic version that is also queryable and adds filtered lookups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Evsano.Model
{
    public delegate void ContextResetEventHandler( object sender, EventArgs e );

    /// <summary>
    /// Generic interface of repositories
    /// </summary>
    public interface IRepository
    {
        void Add( object _entity );
        void Remove( object _entity );
        IEnumerable<object> Entities { get; }
    }

    public interface IRepository<T> : IRepository, IQueryable<T>
    {
        IQueryable<T> GetQueryable();
        IQueryable<TResult> OfType<TResult>();
        IQueryable<T> FindAll();
        /// <summary>
        /// The predicate is an expression tree, so a LINQ provider can translate it.
        /// </summary>
        IQueryable<T> FindWhere( Expression<Func<T, bool>> _predicate );
        void Add( T _entity );
        void Remove( T _entity );
    }
}
