/*
 * Extension methods that build LINQ expression trees over IQueryable so the query provider does
 * the work instead of memory. They cover an Include that applies only to ObjectQuery, ordering by
 * a property named at run time, Any and Count under a read-uncommitted transaction scope, and Skip
 * and Take whose count stays an expression. The ordering, Skip and Take methods return new queries
 * built through source.Provider without running them. AnyReadUncommitted and CountReadUncommitted
 * execute at once.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Transactions;

namespace System.Linq
{
    public static class IQueryableExtensions
    {
        public static IQueryable<T> Include<T>(
            this IQueryable<T> sequence,
            string path)
            where T : class
        {
            // A query from any other provider comes back unchanged, so the path is silently
            // ignored there.
            var objectQuery = sequence as System.Data.Objects.ObjectQuery<T>;
            if (objectQuery != null)
                return objectQuery.Include(path);
            return sequence;
        }

        /// <summary>
        ///     Apply in IQueryable extension and return one kind of OrderedQueryable result
        /// Sequence
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="query"></param>
        /// <param name="propertyName"></param>
        /// <param name="ascending"></param>
        /// <returns>OrderedQueryable results</returns>
        public static IQueryable<T> OrderBy<T>(this IQueryable<T> query, string propertyName, bool ascending)
        {

            // Builds p => p.PropertyName and wraps it in a call to Queryable.OrderBy or
            // OrderByDescending, with the element type and property type as generic arguments. For
            // a string property Name this is Queryable.OrderBy<T, string>. Expression.Property
            // throws if T has no such property.
            var param = Expression.Parameter(typeof(T), "p");
            var prop = Expression.Property(param, propertyName);
            var exp = Expression.Lambda(prop, param);
            string method = ascending ? "OrderBy" : "OrderByDescending";
            Type[] types = new Type[] { query.ElementType, exp.Body.Type };
            var mce = Expression.Call(typeof(Queryable), method, types, query.Expression, exp);
            return query.Provider.CreateQuery<T>(mce);
        }

        /// <summary>
        /// Returns a value indicating whether a sequence contains any elements, performing a dirty read (ie: non-queing) on the T-SQL database.
        /// </summary>
        /// <typeparam name="TSource"></typeparam>
        /// <param name="source"></param>
        /// <returns></returns>
        public static bool AnyReadUncommitted<TSource>(this IQueryable<TSource> source)
        {
            var transactionOptions = new TransactionOptions {
                IsolationLevel = IsolationLevel.ReadUncommitted
            };
            // Required joins any ambient transaction instead of starting a new one. When joining,
            // the requested isolation level must match the ambient one or the scope constructor
            // throws.
            using (var transaction = new TransactionScope(TransactionScopeOption.Required, transactionOptions))
            {
                var boolean = Queryable.Any(source);
                // Complete must run before the scope is disposed, because a scope disposed without
                // it aborts the transaction, including an ambient one it joined.
                transaction.Complete();
                return boolean;
            }
        }

        /// <summary>
        /// Computes the number of elements in a sequence, performing a dirty read (ie: non-queing) on the T-SQL database.
        /// </summary>
        /// <typeparam name="TSource"></typeparam>
        /// <param name="source"></param>
        /// <returns></returns>
        public static int CountReadUncommitted<TSource>(this IQueryable<TSource> source) {
            var transactionOptions = new TransactionOptions {
                IsolationLevel = IsolationLevel.ReadUncommitted
            };
            using (var transaction = new TransactionScope(TransactionScopeOption.Required, transactionOptions)) {
                int count = Queryable.Count(source);
                transaction.Complete();
                return count;
            }
        }

        /// <summary>
        /// The count is read from the lambda's body, so a captured variable stays a member access
        /// in the tree instead of becoming a constant, and the provider can treat it as a
        /// parameter.
        /// </summary>
        public static IQueryable<TSource> Skip<TSource>(this IQueryable<TSource> source, Expression<Func<int>> countAccessor)
        {
            return Parameterize<TSource, int>(skipMethodInfo, source, countAccessor);
        }

        public static IQueryable<TSource> Take<TSource>(this IQueryable<TSource> source, Expression<Func<int>> countAccessor)
        {
            return Parameterize<TSource, int>(takeMethodInfo, source, countAccessor);
        }

        private static readonly MethodInfo skipMethodInfo = typeof(Queryable).GetMethod("Skip");
        private static readonly MethodInfo takeMethodInfo = typeof(Queryable).GetMethod("Take");

        private static IQueryable<TSource> Parameterize<TSource, TParameter>(MethodInfo methodInfo,
            IQueryable<TSource> source,
            Expression<Func<TParameter>> parameterAccessor
        )
        {
            return source.Provider.CreateQuery<TSource>(
                Expression.Call(
                    null, methodInfo.MakeGenericMethod(typeof(TSource)),
                    source.Expression, parameterAccessor.Body
                )
            );
        }
    }
}
