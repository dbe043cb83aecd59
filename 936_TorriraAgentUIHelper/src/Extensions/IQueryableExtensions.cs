/*
 * Sorts an IQueryable by a property named at runtime. It builds a p => p.Property lambda and wraps
 * the query in a Queryable.OrderBy or OrderByDescending call through the query's provider. The
 * first overload takes the direction as a flag; the second reads it from a "+" or "-" prefix,
 * matching the "+Col"/"-Col" form that DataTableParamsDTO writes.
 */
using Torrira.Resources.Translator;
using System;
using System.Linq;
using System.Linq.Expressions;


namespace Torrira.Agent.UIHelper.Extensions
{
    public static class IQueryableExtensions
    {
        public static IQueryable<T> OrderBy<T>(this IQueryable<T> query, string propertyName, bool ascending)
        {
            var entityType = typeof(T);
            var parameterExpression = Expression.Parameter(entityType, "p");
            // Throws ArgumentException when T has no property with that name.
            var propertyExpression = Expression.Property(parameterExpression, propertyName);
            var sortExpression = Expression.Lambda(propertyExpression, parameterExpression);

            var orderByMethod = ascending ? "OrderBy" : "OrderByDescending";
            // Queryable.OrderBy is generic in both the element type and the key type, so the key
            // type is taken from the property expression.
            var generics = new Type[] { query.ElementType, sortExpression.Body.Type };
            var orderByExpression = Expression.Call(typeof(Queryable), orderByMethod, generics, query.Expression, sortExpression);
            // Starts a new ordering rather than adding a ThenBy to an existing one.
            return query.Provider.CreateQuery<T>(orderByExpression);
        }

        public static IQueryable<T> OrderBy<T>(this IQueryable<T> query, string propertyName)
        {
            var ascending = true;
            // Only a leading "-" means descending; a "+" or no prefix means ascending.
            if (propertyName.StartsWith("-"))
                ascending = false;

            // Removes every "-" and "+" anywhere and trims, e.g. "-Name" sorts descending by Name,
            // and "Created-Date" becomes "CreatedDate".
            propertyName = propertyName.Replace("-", string.Empty).Replace("+", string.Empty).Trim();

            var entityType = typeof(T);
            var parameterExpression = Expression.Parameter(entityType, "p");
            var propertyExpression = Expression.Property(parameterExpression, propertyName);
            var sortExpression = Expression.Lambda(propertyExpression, parameterExpression);

            var orderByMethod = ascending ? "OrderBy" : "OrderByDescending";
            var generics = new Type[] { query.ElementType, sortExpression.Body.Type };
            var orderByExpression = Expression.Call(typeof(Queryable), orderByMethod, generics, query.Expression, sortExpression);
            return query.Provider.CreateQuery<T>(orderByExpression);
        }
    }
}
