// Stand-in for System.Linq.Dynamic (the old Dynamic LINQ package, not served): the string-expression
// Where and OrderBy that the code calls. Parsing and building the expressions is handed to the
// System.Linq.Dynamic.Core package.
using System.Linq.Expressions;
using Core = System.Linq.Dynamic.Core;

namespace System.Linq.Dynamic
{
    public static class DynamicQueryable
    {
        /// <summary>Filters by a predicate written as text, e.g. "Name.Contains(@0)"; @0, @1 ... are the values.</summary>
        public static IQueryable<T> Where<T>(this IQueryable<T> source, string predicate, params object[] values)
        {
            return Core.DynamicQueryableExtensions.Where(source, predicate, values);
        }

        /// <summary>Sorts by an ordering written as text, e.g. "Name descending".</summary>
        public static IQueryable<T> OrderBy<T>(this IQueryable<T> source, string ordering, params object[] values)
        {
            return Core.DynamicQueryableExtensions.OrderBy(source, ordering, values);
        }
    }

    public static class DynamicExpression
    {
        /// <summary>Parses an expression written as text against a parameter of type itType.</summary>
        public static LambdaExpression ParseLambda(Type itType, Type resultType, string expression, params object[] values)
        {
            return Core.DynamicExpressionParser.ParseLambda(itType, resultType, expression, values);
        }
    }
}
