/*
 * Filters, sorts and pages an in-memory sequence for a grid by building LINQ expression trees over
 * the element type at run time. Both GetDataTableResult overloads follow the same order: count all
 * rows, apply the free-text search (an OR of lowered contains tests over DataTableSearchable
 * properties), apply the advanced filters (an AND of typed tests on named properties), count
 * again, then sort and take one page. The first overload reads a DataTableParamsDTO and falls back
 * to a default sort column; the second takes loose arguments and a comma-separated filter string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Linq.Expressions;

using Torrira.Agent.UIHelper.DTO;
using Torrira.Agent.UIHelper.Extensions;

namespace Torrira.Agent.UIHelper.DataGrid
{
    public static class DataGridHelper
    {
        #region Public Methods

        /// <summary>
        /// Method used to filter an in memory object such as a generic list for jquery datatables
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="tableParams"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static DataTableResult<T> GetDataTableResult<T>(
            DataTableParamsDTO tableParams,
            IEnumerable<T> value,
            bool isSorted = false,
            string defaultSortColumn = "Id")
        {
            // AsQueryable over a plain sequence gives an in-memory query, so the built expression
            // trees run against the objects themselves, and each Count and the final ToArray
            // enumerate the source again.
            IQueryable<T> queryable = value.AsQueryable();

            // Counted before any filter, so TotalRecords is the size of the whole input.
            var totalRecords = queryable.Count();

            if (!string.IsNullOrWhiteSpace(tableParams.Search))
            {
                queryable = GenerateSearchCondition(queryable, tableParams.Search);
            }

            if (tableParams.AdvancedFilter != null)
            {
                queryable = GenerateAdvancedFilterCondition(queryable, tableParams.AdvancedFilter);
            }

            // Counted after search and filters but before paging, which gives the filtered total
            // for the pager.
            var totalDisplayedRecords = queryable.Count();

            // A client sort wins. Otherwise, unless the caller says the input is already ordered,
            // rows are sorted ascending by defaultSortColumn so that Skip and Take page over a
            // fixed order.
            if (tableParams.IsSort)
            {
                queryable = queryable.OrderBy(tableParams.SortColumn, tableParams.SortAscending);
            }
            else if (!isSorted)
            {
                queryable = queryable.OrderBy(defaultSortColumn, true);
            }

            // Paging comes after sorting; a PageLength of zero or less makes Take return no rows.
            queryable = queryable.Skip(tableParams.PageStart).Take(tableParams.PageLength);

            var data = queryable.ToArray();

            return new DataTableResult<T>
            {
                Echo = tableParams.Echo,
                Data = data,
                TotalRecords = totalRecords,
                TotalDisplayedRecords = totalDisplayedRecords
            };
        }

        /// <summary>
        /// Method used to filter an in memory object such as a generic list
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="value"></param>
        /// <param name="offset"></param>
        /// <param name="limit"></param>
        /// <param name="sort"></param>
        /// <param name="search"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public static DataTableResult<T> GetDataTableResult<T>(IEnumerable<T> value, int? offset, int? limit, string sort, string search, string filter = null)
        {
            DataTableResult<T> tableResult = new DataTableResult<T>();
            IQueryable<T> queryable = value.AsQueryable();

            tableResult.TotalRecords = queryable.Count();

            if (!string.IsNullOrWhiteSpace(search))
            {
                queryable = GenerateSearchCondition(queryable, search);
            }

            if (!string.IsNullOrWhiteSpace(filter))
            {
                // Each comma-separated piece becomes one AdvancedFilterCondition and empty pieces
                // are dropped. For example, "Name|c|ab,Status|c|2|enum|" gives a text filter on
                // Name and an enum filter on Status. A filter value therefore cannot itself
                // contain a comma.
                var advancedFilter = filter.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(f => new AdvancedFilterCondition(f));
                queryable = GenerateAdvancedFilterCondition(queryable, advancedFilter);
            }

            tableResult.TotalDisplayedRecords = queryable.Count();

            // There is no default column here: with no sort the input's own order is kept, and the
            // sort text is handed unchanged to the single-argument OrderBy extension.
            if (!string.IsNullOrWhiteSpace(sort))
            {
                queryable = queryable.OrderBy(sort);
            }
            // Offset and limit apply only when given, so passing neither returns every filtered
            // row.
            if (offset.HasValue)
            {
                queryable = queryable.Skip(offset.Value);
            }
            if (limit.HasValue)
            {
                queryable = queryable.Take(limit.Value);
            }
            tableResult.Data = queryable.ToArray();
            return tableResult;
        }

        /// <summary>
        /// Builds one predicate p =&gt; A || B || ..., with one term per DataTableSearchable
        /// property, and applies it with Where. For example, with search "12" on ModuleDTO a row
        /// matches if ProntoId converts to text containing "12", or if ProjectName, ProntoName or
        /// ProntoModuleName contains "12" after lowering.
        /// </summary>
        public static IQueryable<T> GenerateSearchCondition<T>(IQueryable<T> queryable, string search)
        {
            Expression bodyExpression = null;
            Expression<Func<T, bool>> lastLambdaExpression = null;

            var properties = typeof(T).GetProperties();

            ParameterExpression param = Expression.Parameter(typeof(T), "p");
            // The search text is lowered once here, and each string property is lowered inside the
            // predicate, so those comparisons ignore case.
            Expression searchValueExpression = Expression.Constant(search.ToLower(), typeof(string));
            MethodInfo containMethod = typeof(string).GetMethod("Contains", new Type[] { typeof(string) });

            foreach (var property in properties)
            {

                // Properties without the attribute never take part in the search.
                var isSearchable = property.GetCustomAttributes<DataTableSearchable>().FirstOrDefault();
                if (isSearchable == null)
                {
                    continue;
                }

                Expression propertyExpression = Expression.Property(param, property.Name);

                Expression<Func<T, bool>> currentLambdaExpression;

                if (property.PropertyType == typeof(IEnumerable<string>))
                {
                    currentLambdaExpression = GenerateAnyCondition<T>(param, propertyExpression, containMethod, searchValueExpression);
                }
                else
                {
                    // Other non-string properties become text through the Convert.ToString
                    // overload for that exact type, so an int 7 becomes "7" before the contains
                    // test.
                    if (property.PropertyType != typeof(string))
                    {
                        propertyExpression = Expression.Call(
                            typeof(Convert).GetMethod("ToString", new Type[] { property.PropertyType }),
                            propertyExpression);
                    }
                    // Null text is swapped for an empty string before ToLower, so a null property
                    // does not match a nonblank search and raises no error.
                    propertyExpression = Expression.Coalesce(propertyExpression, Expression.Constant(string.Empty));
                    propertyExpression = Expression.Call(propertyExpression, typeof(string).GetMethod("ToLower", Type.EmptyTypes));
                    currentLambdaExpression = Expression.Lambda<Func<T, bool>>(
                        Expression.Call(propertyExpression, containMethod, searchValueExpression), param);
                }

                // lastLambdaExpression only marks whether a term exists yet. Every term's body
                // refers to the same param, which is why bodies from separate lambdas can be
                // joined and wrapped in one final lambda.
                if (lastLambdaExpression == null)
                {
                    bodyExpression = currentLambdaExpression.Body;
                }
                else
                {
                    bodyExpression = Expression.OrElse(bodyExpression, currentLambdaExpression.Body);
                }
                lastLambdaExpression = currentLambdaExpression;
            }

            // With no searchable property the query comes back unfiltered.
            if (bodyExpression != null)
            {
                Expression<Func<T, bool>> finalLambdaExpression = Expression.Lambda<Func<T, bool>>(bodyExpression, param);
                queryable = queryable.Where(finalLambdaExpression);
            }

            return queryable;
        }

        public static IQueryable<T> GenerateAdvancedFilterCondition<T>(IQueryable<T> queryable, IEnumerable<AdvancedFilterCondition> advancedFilter)
        {
            Expression bodyExpression = null;
            Expression<Func<T, bool>> lastLambdaExpression = null;

            ParameterExpression param = Expression.Parameter(typeof(T), "p");
            MethodInfo containMethod = typeof(string).GetMethod("Contains", new Type[] { typeof(string) });

            var type = typeof(T).GetTypeInfo();
            foreach (var filter in advancedFilter)
            {
                // A filter whose Value and OtherValue are both blank is skipped, so an empty
                // filter field adds no condition.
                if (!string.IsNullOrWhiteSpace(filter.Value) || !string.IsNullOrWhiteSpace(filter.OtherValue))
                {
                    // Name matches a public instance property regardless of case, so "projectname"
                    // finds ProjectName; an unknown name adds nothing.
                    var property = type.GetProperty(filter.Name, BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.Instance);
                    if (property != null)
                    {
                        Expression propertyExpression = Expression.Property(param, property.Name);
                        Expression<Func<T, bool>> currentLambdaExpression = null;
                        // A missing Type, as with a three-part filter, means a text contains test.
                        var filterType = filter.Type ?? "text";

                        if (filterType.Equals("enum", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // Value must parse as an integer and is compared for equality with the
                            // property.
                            Expression valueExpression = Expression.Constant(int.Parse(filter.Value), propertyExpression.Type);
                            currentLambdaExpression = Expression.Lambda<Func<T, bool>>(Expression.Equal(propertyExpression, valueExpression), param);
                        }
                        else if (filterType.Equals("boolean", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // The string comparison is evaluated into a boolean. Value "1" keeps
                            // rows whose bool property is true, and any other Value keeps rows
                            // where it is false.
                            Expression testExpression = Expression.Equal(Expression.Constant(filter.Value), Expression.Constant("1"));
                            currentLambdaExpression = Expression.Lambda<Func<T, bool>>(Expression.Equal(propertyExpression, testExpression), param);
                        }
                        else if (filterType.Equals("date", StringComparison.InvariantCultureIgnoreCase) || filterType.Equals("datetime", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // Reads .Value of the property, so date filters work on nullable
                            // DateTime properties such as FolderDTO.CreatedOn. Value is the lower
                            // bound and OtherValue the upper bound.
                            currentLambdaExpression = GenerateDateRangeCondition<T>(param, Expression.Property(propertyExpression, "Value"), filter.Value, filter.OtherValue);
                        }
                        else
                        {
                            // Text filter: the property goes through the same conversion, null
                            // handling and lowering as in the free-text search, then a contains
                            // test against Value.
                            Expression valueExpression = Expression.Constant(filter.Value, typeof(string));
                            if (property.PropertyType != typeof(string))
                            {
                                propertyExpression = Expression.Call(
                                    typeof(Convert).GetMethod("ToString", new Type[] { property.PropertyType }),
                                    propertyExpression);
                            }

                            propertyExpression = Expression.Coalesce(propertyExpression, Expression.Constant(string.Empty));
                            propertyExpression = Expression.Call(propertyExpression, typeof(string).GetMethod("ToLower", Type.EmptyTypes));
                            currentLambdaExpression = Expression.Lambda<Func<T, bool>>(Expression.Call(propertyExpression, containMethod, valueExpression), param);
                        }

                        if (currentLambdaExpression != null)
                        {
                            if (lastLambdaExpression == null)
                            {
                                bodyExpression = currentLambdaExpression.Body;
                            }
                            else
                            {
                                // Expression.And on two booleans is a logical AND that evaluates
                                // both sides, so a row must pass every filter.
                                bodyExpression = Expression.And(bodyExpression, currentLambdaExpression.Body);
                            }
                            lastLambdaExpression = currentLambdaExpression;
                        }
                    }
                }
            }

            if (bodyExpression != null)
            {
                Expression<Func<T, bool>> finalLambdaExpression = Expression.Lambda<Func<T, bool>>(bodyExpression, param);
                queryable = queryable.Where(finalLambdaExpression);
            }

            return queryable;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Builds p =&gt; p.Prop.Any(s =&gt; s.Contains(value)) by finding Enumerable.Any's
        /// predicate overload, the one with two parameters, and closing it over string. The inner
        /// lambda has its own parameter s, while the outer one reuses the caller's param so its
        /// body can be merged.
        /// </summary>
        private static Expression<Func<T, bool>> GenerateAnyCondition<T>(ParameterExpression param, Expression propertyExpression, MethodInfo containMethod, Expression valueExpression)
        {
            ParameterExpression itemParam = Expression.Parameter(typeof(string), "s");
            Expression<Func<string, bool>> innerExpression = Expression.Lambda<Func<string, bool>>(
                        Expression.Call(itemParam, containMethod, valueExpression), itemParam);

            return Expression.Lambda<Func<T, bool>>(
                Expression.Call(typeof(Enumerable)
                        .GetMethods()
                        .Where(m => m.Name == "Any" && m.GetParameters().Length == 2)
                        .Single()
                        .MakeGenericMethod(typeof(string)), propertyExpression, innerExpression), param);
        }

        private static Expression<Func<T, bool>> GenerateDateRangeCondition<T>(ParameterExpression param, Expression propertyExpression, string from, string to)
        {
            Expression dateFromExpression = null;
            Expression dateToExpression = null;
            DateTime date;
            // Each bound is read with DateTime.TryParse under the current culture, and a bound
            // that fails to parse is left out. Only a From gives >= From, only a To gives <= To,
            // and both together are joined with And; both ends are inclusive.
            if (DateTime.TryParse(from, out date))
            {
                // The property is nullable so we compare the Value
                // dbDate >= GivenFromDate
                Expression fromValueExpression = Expression.Constant(date);
                dateFromExpression = Expression.GreaterThanOrEqual(propertyExpression, fromValueExpression);
            }
            if (DateTime.TryParse(to, out date))
            {
                // The property is nullable so we compare the Value
                // dbDate <= GivenToDate
                Expression toValueExpression = Expression.Constant(date);
                dateToExpression = Expression.LessThanOrEqual(propertyExpression, toValueExpression);
                // Folds the upper bound into dateFromExpression so that this one variable holds
                // the final body.
                dateFromExpression = dateFromExpression != null ? Expression.And(dateFromExpression, dateToExpression) : dateToExpression;
            }

            return Expression.Lambda<Func<T, bool>>(dateFromExpression, param);
        }

        #endregion
    }
}
