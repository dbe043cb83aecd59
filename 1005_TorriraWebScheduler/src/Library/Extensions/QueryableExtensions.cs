/*
 * Builds query-provider sorts from a property name by assembling an expression tree, and wraps
 * Entity Framework Include. The sorting stays translatable, so an ORM can push it into the
 * database instead of sorting in memory.
 */
using System;
using System.Data.Entity.Core.Objects;
using System.Linq;
using System.Linq.Expressions;

namespace Torrira.WebScheduler.Library.Extensions {
    public static class QueryableExtensions {
        /// <summary>
        /// Only an ObjectQuery&lt;T&gt; gets the include path. Any other IQueryable is returned
        /// unchanged.
        /// </summary>
        public static IQueryable<T> Include<T>(this IQueryable<T> _sequence, string _path) where T : class =>
            _sequence is ObjectQuery<T> objectQuery ? objectQuery.Include(_path) : _sequence;

        public static IQueryable<T> OrderBy<T>(this IQueryable<T> _query, string _propertyName, bool _ascending) {
            var param = Expression.Parameter(typeof(T), "p");
            var memberAccess = Expression.Property(param, _propertyName);
            var sortExpression = Expression.Lambda(memberAccess, param);
            string sortMethod = _ascending ? "OrderBy" : "OrderByDescending";
            // These types are the generic arguments TSource and TKey of Queryable.OrderBy. For a
            // DateTime property named "date", types is {T, DateTime} and the lambda is p =>
            // p.date.
            Type[] types = { _query.ElementType, sortExpression.Body.Type };
            MethodCallExpression orderByCallExpression = Expression.Call(typeof(Queryable), sortMethod, types, _query.Expression, sortExpression);
            // The call expression is handed back to the same provider, so the sort becomes part of
            // the query rather than running in memory.
            return _query.Provider.CreateQuery<T>(orderByCallExpression);
        }

        /// <summary>
        /// The key selector stays an expression tree, so the provider can translate it just like
        /// the string-based overload.
        /// </summary>
        public static IOrderedQueryable<TSource> OrderByWithDirection<TSource, TKey>(this IQueryable<TSource> _source, Expression<Func<TSource, TKey>> _keySelector, bool _ascending) => 
            _ascending ? _source.OrderBy(_keySelector) : _source.OrderByDescending(_keySelector); 
    }
}
