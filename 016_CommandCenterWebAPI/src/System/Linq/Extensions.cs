/*
 * Adds LINQ helpers: lazy distinct-by-key filtering, a null-tolerant emptiness check, and an
 * OrderBy that sorts a query by a property named in a string. The string form lets a sort field
 * chosen at runtime, with an optional "-" for descending, become part of the query's expression
 * tree.
 */
using Evsano.Framework.Security;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace System.Linq
{
    public static class IEnumerableExtensions
    {

        public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            // Keeps the first element for each key in source order; evaluation is deferred until
            // enumeration, and the set of seen keys lives for one enumeration.
            HashSet<TKey> seenKeys = new HashSet<TKey>();
            foreach (TSource element in source)
            {
                if (seenKeys.Add(keySelector(element)))
                {
                    yield return element;
                }
            }
        }
        public static bool IsAny<T>(this IEnumerable<T> data)
        {
            // Null and empty both give false, so callers can skip a separate null check.
            return data != null && data.Any();
        }
    }

}


namespace System.Linq
{
    public static class IQueryableExtensions
    {
        public static IQueryable<T> OrderBy<T>(this IQueryable<T> query, string propertyName)
        {
            IQueryable<T> result = query;

            try
            {
                // A leading "-" means descending, and "+" or no sign means ascending. For example,
                // "-Name" sorts by Name descending.
                bool ascending = !propertyName.StartsWith("-");
                // Removes every "-" and "+" in the string, not just the leading one, and then
                // trims spaces.
                propertyName = propertyName.Replace("-", string.Empty).Replace("+", string.Empty).Trim();

                // The property lookup is case-sensitive and public-only, so an unknown or miscased
                // name leaves the query unsorted.
                if (typeof(T).GetProperty(propertyName) != null)
                {
                    var parameter = Expression.Parameter(typeof(T), "p");
                    var orderByExp = Expression.Lambda(Expression.Property(parameter, propertyName), parameter);
                    string methodName = ascending ? "OrderBy" : "OrderByDescending";
                    // Builds the equivalent of Queryable.OrderBy(query, p => p.Prop), with the key
                    // type taken from the property, so the provider can translate the sort.
                    MethodCallExpression resultExp = Expression.Call(typeof(Queryable), methodName, new Type[] { query.ElementType, orderByExp.Body.Type }, query.Expression, orderByExp);

                    // The new query wraps the original expression, so the sort runs when the query
                    // runs and not here.
                    result = query.Provider.CreateQuery<T>(resultExp);
                }
            }
            catch (Exception)
            {
            }

            // Any exception above, such as a null property name, is swallowed and the original
            // query is returned unchanged.
            return result;
        }
    }
}
