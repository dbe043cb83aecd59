/*
 * Turns grid display settings (paging, sorting, free-text search, per-column advanced filters and
 * quick filters) into either LINQ expression trees over an IQueryable or SQL text run through
 * sp_executesql. On the LINQ path, GetDataTableResult applies the search and advanced-filter
 * builders, takes two counts, then sorts and slices one page. The SQL path does the same in SQL:
 * the filter query gets a search clause, is wrapped in a row_number paging query, and rows are
 * read into objects by reflection. Other helpers read multi-result-set commands into grid results,
 * produce SQL fragments and bounds for caller-built queries, and parse query-string or
 * quick-filter values. The numeric filter regex at the bottom is shared by the expression and SQL
 * builders.
 */
using Evsano.API;
using Evsano.API.DTO;
using Evsano.Data.DTO;
using Evsano.Framework.Utilities;
using Evsano.Model;
using Evsano.Utilities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Dynamic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Evsano.Framework.Configuration;
using System.Threading;
namespace Evsano.Data.DataGrid
{
    /// <summary>
    /// Helper class to support the datatable gridview control
    /// </summary>
    public static class DataTableHelper
    {
        #region Constants

        private const string DATAGRID_PAGING_QUERY = "SELECT TOP (@pageLength) * FROM ( SELECT *, row_number() OVER (ORDER BY {0} {1}) AS [row_number] FROM ({2}) AS subquery ) AS rownumberquery WHERE [row_number] > @pageStart";

        #endregion

        #region Static methods

        /// <summary>
        /// Orders the result and slices the return values to match datagrid display parameters.
        /// </summary>
        /// <typeparam name="T">The type of the entity</typeparam>
        /// <param name="tableParams">Object model of datatable display paramters</param>
        /// <param name="selector">IQueryable selector of model being returned</param>
        /// <param name="isSorted">Synchronously asks whether the sequence is sorted. This tells datatable to use user specified sort or default sort column.</param>
        /// <param name="defaultSortColumn">If the underlying IQueryable is sorted and tableParam.SortColumn has not been set use this sort column instead.</param>
        /// <param name="canReadPII">Flag to allow search from any personal fields in database</param>
        /// <returns>A list of results to popule the datagrid.</returns>
        public static DataTableResultDTO<T> GetDataTableResult<T>(
            this DataTableParamsDTO tableParams,
            IQueryable<T> selector,
            bool isSorted = false,
            string defaultSortColumn = "Id",
            bool canReadPII = true,
            bool clientSideFilteringAndSorting = false)
        {
            // After ToList().AsQueryable() the provider is in-memory, so the Provider is
            // IEnumerable checks in the search and filter builders pick the ToString conversion
            // instead of SqlFunctions.StringConvert.
            if (clientSideFilteringAndSorting)
            {
                // The query is read once; search, filters, sorting and paging then run in memory.
                selector = selector.ToList().AsQueryable();
            }

            // Counted before search and advanced filters, so this is the unfiltered total the grid
            // shows as the full record count.
            var recordsTotal = selector.Count();
            if (!string.IsNullOrWhiteSpace(tableParams.Search))
            {
                // The presence test uses Search, but the builder is given SearchUnescaped as the
                // text to match.
                selector = GenerateSearchCondition(selector, tableParams.SearchUnescaped, canReadPII);
            }

            if (tableParams.AdvancedFilter != null)
            {
                selector = GenerateAdvancedFilterCondition(selector, tableParams.AdvancedFilter, tableParams.UserTimeZone);
            }

            // Counted after search and filters but before paging; the grid uses it as the number
            // of matching rows across all pages.
            var recordsFiltered = selector.Count();
            // A user sort always wins. Without one, the default column is applied ascending only
            // when the caller says the query is not already ordered; otherwise the existing order
            // is left as it is.
            if (tableParams.IsSort)
            {
                selector = selector.OrderBy(tableParams.SortColumn, tableParams.SortAscending);
            }
            else if (!isSorted)
            {
                selector = selector.OrderBy(defaultSortColumn, true);
            }

            // PageStart rows are skipped first. A PageLength of zero or less adds no Take, so
            // every remaining row is returned; for example PageStart 40 with PageLength 0 yields
            // everything from row 41 on.
            selector = selector.Skip(() => tableParams.PageStart);
            if (tableParams.PageLength > 0)
            {
                selector = selector.Take(() => tableParams.PageLength);
            }

            // The query runs only here; the two Count calls above are separate executions.
            var resultChunk = selector.ToArray();

            return new DataTableResultDTO<T>
            {
                Echo = tableParams.Echo,
                Data = resultChunk,
                TotalRecords = recordsTotal,
                TotalDisplayedRecords = recordsFiltered
            };
        }

        /// <summary>
        /// Filters the result with a string and an expression.
        /// </summary>
        /// <typeparam name="T">The type of the entity</typeparam>
        /// <param name="queryable">The IQueryable string search condition is to be applied</param>
        /// <param name="search">The search string.</param>
        /// <param name="canReadPII">Flag to allow search from any personal fields in database</param>
        /// <returns>An IQueryable object with string search condition</returns>
        public static IQueryable<T> GenerateSearchCondition<T>(
            IQueryable<T> queryable,
            string search,
            bool canReadPII)
        {
            // lastExpression only tells whether a condition already exists, so the first property
            // starts the chain and later ones are joined to it.
            Expression conditions = null;
            Expression<Func<T, bool>> lastExpression = null;
            var properties = typeof(T).GetProperties();
            var param = Expression.Parameter(typeof(T), "p");
            // The search text is lowercased once here, and each property is lowercased below,
            // which makes Contains case-insensitive.
            var value = Expression.Constant(search.ToLower(), typeof(string));

            var containMethod = typeof(string).GetMethod("Contains", new[] { typeof(string) });
            // Only properties carrying a DataTableSearchable attribute with IsSearchable set take
            // part in the search.
            var searchableProps = properties.Where(p => p.GetCustomAttributes<DataTableSearchable>().Any(a => a.IsSearchable));
            if (!canReadPII)
            {
                // When PII may not be read, properties whose attribute is marked IsPersonalField
                // are dropped from the search.
                searchableProps = searchableProps.Where(p => !p.GetCustomAttribute<DataTableSearchable>().IsPersonalField);
            }

            foreach (var prop in searchableProps)
            {
                var propExpression = (Expression)Expression.Property(param, prop.Name);
                Expression<Func<T, bool>> filterByAnyValueExpression;
                // The check is for exactly IEnumerable<string>; a property declared as
                // List<string> or string[] falls through to the scalar branch.
                if (prop.PropertyType == typeof(IEnumerable<string>))
                {
                    filterByAnyValueExpression = GenerateAnyCondition<T>(param, propExpression, containMethod, value);
                }
                else
                {
                    if (prop.PropertyType != typeof(string))
                    {
                        // EnumerableQuery (the in-memory provider) implements IEnumerable; a
                        // database provider is expected not to, and gets the SQL-translatable
                        // conversion instead.
                        if (queryable.Provider is IEnumerable)
                        {
                            // Object to string conversion for in-memory search.
                            propExpression = Expression.Call(propExpression, typeof(object).GetMethod("ToString", Type.EmptyTypes));
                        }
                        else
                        {
                            // StringConvert only takes double? here, so the value is first
                            // converted to double?, which requires a numeric property for
                            // translation.
                            propExpression = Expression.Call(
                                typeof(System.Data.Objects.SqlClient.SqlFunctions).GetMethod("StringConvert", new Type[] { typeof(double?) }),
                                Expression.Convert(propExpression, typeof(double?)));
                        }
                    }

                    // Null values become an empty string so that ToLower does not throw in memory;
                    // an empty string never contains a non-empty search.
                    propExpression = Expression.Coalesce(propExpression, Expression.Constant(string.Empty)); // Null to string conversion.
                    propExpression = Expression.Call(propExpression, typeof(string).GetMethod("ToLower", Type.EmptyTypes));
                    filterByAnyValueExpression = Expression.Lambda<Func<T, bool>>(Expression.Call(propExpression, containMethod, value), param);
                }

                // Conditions are joined with OrElse, so a row matches when any searchable property
                // contains the text.
                if (lastExpression == null)
                {
                    conditions = filterByAnyValueExpression.Body;
                }
                else
                {
                    conditions = Expression.OrElse(conditions, filterByAnyValueExpression.Body);
                }

                lastExpression = filterByAnyValueExpression;
            }

            // If no property qualifies, conditions is still null here, and Expression.Lambda
            // throws for a null body; T therefore needs at least one searchable property visible
            // to the caller.
            var predicateExpression = Expression.Lambda<Func<T, bool>>(conditions, param);
            queryable = queryable.Where(predicateExpression);

            return queryable;
        }

        /// <summary>
        /// Filters the result with an advanced filter expression.
        /// </summary>
        /// <typeparam name="T">The type of the entity</typeparam>
        /// <param name="queryable">The IQueryable string search condition is to be applied</param>
        /// <param name="advancedFilter">The advanced filter expression.</param>
        /// <param name="userTimeZone"></param>
        /// <returns>An IQueryable object with advanced filter conditions</returns>
        public static IQueryable<T> GenerateAdvancedFilterCondition<T>(
            IQueryable<T> queryable,
            IEnumerable<AdvancedFilterConditionDTO> advancedFilter,
            TimeZoneInfo userTimeZone = null
            )
        {
            // Same accumulate-and-join scheme as the search builder, except that conditions are
            // joined with AND instead of OR.
            Expression conditions = null;
            Expression<Func<T, bool>> lastExpression = null;
            var param = Expression.Parameter(typeof(T), "p");
            var containMethod = typeof(string).GetMethod("Contains", new[] { typeof(string) });
            var properties = typeof(T).GetTypeInfo();

            foreach (var condition in advancedFilter)
            {
                // A condition counts when either bound is non-blank. For example, a date filter
                // with only OtherValue set still yields an upper bound.
                if (!string.IsNullOrWhiteSpace(condition.Value) || !string.IsNullOrWhiteSpace(condition.OtherValue))
                {
                    // Names are matched case-insensitively against public instance properties; a
                    // name with no matching property is skipped without error.
                    var property = properties.GetProperty(condition.Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                    // For Nullable<X> the underlying X is used as propertyType, while
                    // propertyExpression keeps the nullable type.
                    bool isNullable = property != null && property.PropertyType.IsGenericType && property.PropertyType.GetGenericTypeDefinition() == typeof(Nullable<>);
                    var propertyType = property == null ? null : isNullable ? Nullable.GetUnderlyingType(property.PropertyType) : property.PropertyType;
                    Expression propertyExpression;
                    if (property != null)
                    {
                        propertyExpression = Expression.Property(param, property.Name);
                        Expression<Func<T, bool>> predicateExpression = null;
                        // A condition with no Type is handled as text, the final else branch.
                        var filterType = condition.Type ?? "text";
                        if (filterType.Equals("enum", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // int.Parse throws FormatException when Value is not an integer; the
                            // int is converted to the property's type so that enum and object
                            // properties compare.
                            var valueExpression = Expression.Constant(int.Parse(condition.Value), typeof(int));
                            predicateExpression = Expression.Lambda<Func<T, bool>>(
                                    // Expression<Func<bool>> == Expression<Func<object>> -> this cast only works with sql boolean operations
                                    // Conversion is used for Enum of type object. For example:
                                    // {Where(p => p.Field1 == 0)} will throw a System.InvalidOperationException:
                                    // The binary operator NotEqual is not defined for the types 'System.Object' and 'System.Int32'.
                                    Expression.Equal(propertyExpression, Expression.Convert(valueExpression, propertyExpression.Type)),
                                    param);
                        }
                        else if (filterType.Equals("boolean", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // The default of the underlying type is the "off" value, for example
                            // false for bool or 0 for int. A Value of "1" matches rows that differ
                            // from it, and any other value matches rows equal to it.
                            var defaultValue = propertyType.IsValueType ? Activator.CreateInstance(propertyType) : null;
                            predicateExpression = Expression.Lambda<Func<T, bool>>(
                                    condition.Value == "1" ? Expression.NotEqual(propertyExpression, Expression.Constant(defaultValue)) :
                                                                Expression.Equal(propertyExpression, Expression.Constant(defaultValue)),
                                    param);
                        }
                        else if (filterType.Equals("date", StringComparison.InvariantCultureIgnoreCase)
                                 || filterType.Equals("datetime", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // Null dates become DateTime.MinValue, so a from bound excludes them
                            // and a to bound includes them.
                            if (isNullable)
                            {
                                propertyExpression = Expression.Coalesce(propertyExpression, Expression.Constant(default(DateTime))); // Null to default value.
                            }

                            // Value is the lower bound and OtherValue the upper; either may be
                            // missing.
                            predicateExpression = GenerateDateRangeCondition<T>(param, propertyExpression, condition.Value, condition.OtherValue, userTimeZone);
                        }
                        else if (filterType.Equals("numeric", StringComparison.InvariantCultureIgnoreCase) || property.PropertyType.IsNumeric())
                        {
                            // This branch handles filter type "numeric", and also any unclaimed
                            // filter type whose property passes IsNumeric. Values matching the
                            // operator pattern become comparisons; any other value falls back to a
                            // text containment test.
                            if (numericRegex.IsMatch(condition.Value)) // numericRegex matches {3, 2-5. >2, <2, <>2, !=2} expression.
                            {
                                if (isNullable)
                                {
                                    // Nulls are read as 0, so a filter like ">-1" style range
                                    // starting at 0 includes rows with no value.
                                    propertyExpression = Expression.Coalesce(propertyExpression, Expression.Constant(0.0d)); // Null to default value.
                                }

                                // The builder parses the operator and number from the same regex
                                // and converts the number to the property expression's type.
                                predicateExpression = GenerateNumericExpressionCondition<T>(param, propertyExpression, condition.Value);
                            }
                            else
                            {
                                // Creates the conditions like p.Age >= 3
                                var valueExpression = Expression.Constant(condition.Value, typeof(string));
                                // Non-string numbers are turned into text the same way as in the
                                // free-text search, in memory or through SQL.
                                if (property.PropertyType != typeof(string))
                                {
                                    if (queryable.Provider is IEnumerable)
                                    {
                                        // Object to string conversion for in-memory search.
                                        propertyExpression = Expression.Call(propertyExpression, typeof(object).GetMethod("ToString", Type.EmptyTypes));
                                    }
                                    else
                                    {
                                        propertyExpression = Expression.Call(
                                            typeof(System.Data.Objects.SqlClient.SqlFunctions).GetMethod("StringConvert", new Type[] { typeof(double?) }),
                                            Expression.Convert(propertyExpression, typeof(double?)));
                                    }
                                }

                                // Only the property text is lowercased; the filter value is
                                // compared exactly as given.
                                propertyExpression = Expression.Call(propertyExpression, typeof(string).GetMethod("ToLower", Type.EmptyTypes));
                                predicateExpression = Expression.Lambda<Func<T, bool>>(Expression.Call(propertyExpression, containMethod, valueExpression), param);
                            }
                        }
                        else
                        {
                            // Creates the conditions like p.City.ToLower().Contains('denver') and p.Country.ToLower().Contains('usa')
                            var valueExpression = Expression.Constant(condition.Value, typeof(string));
                            // Text filters on non-string properties use the same in-memory or SQL
                            // string conversion as above.
                            if (property.PropertyType != typeof(string))
                            {
                                if (queryable.Provider is IEnumerable)
                                {
                                    // Object to string conversion for in-memory search.
                                    propertyExpression = Expression.Call(propertyExpression, typeof(object).GetMethod("ToString", Type.EmptyTypes));
                                }
                                else
                                {
                                    propertyExpression = Expression.Call(
                                        typeof(System.Data.Objects.SqlClient.SqlFunctions).GetMethod("StringConvert", new Type[] { typeof(double?) }),
                                        Expression.Convert(propertyExpression, typeof(double?)));
                                }
                            }

                            // Lowercases the property text for the containment test; the filter
                            // value is not lowercased here.
                            propertyExpression = Expression.Call(propertyExpression, typeof(string).GetMethod("ToLower", Type.EmptyTypes));
                            predicateExpression = Expression.Lambda<Func<T, bool>>(Expression.Call(propertyExpression, containMethod, valueExpression), param);
                        }

                        if (predicateExpression != null)
                        {
                            if (lastExpression == null)
                            {
                                conditions = predicateExpression.Body;
                            }
                            else
                            {
                                // Expression.And on bool operands is a non-short-circuit logical
                                // AND, so every active condition must hold.
                                conditions = Expression.And(conditions, predicateExpression.Body);
                            }

                            lastExpression = predicateExpression;
                        }
                    }
                }
            }

            // When every condition was blank or named no property, the query is returned without a
            // Where.
            if (conditions != null)
            {
                var predicateExpression = Expression.Lambda<Func<T, bool>>(conditions, param);
                queryable = queryable.Where(predicateExpression);
            }

            return queryable;
        }

        /// <summary>
        /// Builds p =&gt; p.Prop.Any(s =&gt; s.Contains(value)), which matches when at least one
        /// string in the collection contains the value.
        /// </summary>
        private static Expression<Func<T, bool>> GenerateAnyCondition<T>(
            ParameterExpression param,
            Expression propertyExpression,
            MethodInfo containMethod,
            Expression valueExpression)
        {
            var stringParam = Expression.Parameter(typeof(string), "s");
            var singleValueExpression = Expression.Lambda<Func<string, bool>>(Expression.Call(stringParam, containMethod, valueExpression), stringParam);

            // Enumerable has exactly one public Any overload with two parameters (source,
            // predicate), so Single() selects it, and it is then closed over string.
            return Expression.Lambda<Func<T, bool>>(
                Expression.Call(
                    typeof(Enumerable)
                            .GetMethods()
                            .Where(m => m.Name == "Any" && m.GetParameters().Length == 2)
                            .Single()
                            .MakeGenericMethod(typeof(string)),
                    propertyExpression,
                    singleValueExpression),
                param);
        }

        /// <summary>
        /// Builds property &gt;= from and/or property &lt;= to. Unparseable bounds are ignored one
        /// by one, so a single valid bound gives a one-sided range.
        /// </summary>
        private static Expression<Func<T, bool>> GenerateDateRangeCondition<T>(
            ParameterExpression param,
            Expression propertyExpression,
            string from,
            string to,
            TimeZoneInfo userTimeZone)
        {
            Expression conditions = null;
            if (DateTime.TryParse(from, out DateTime fromDate))
            {
                conditions = Expression.GreaterThanOrEqual(propertyExpression, GetExpression<T>(fromDate, userTimeZone));
            }

            if (DateTime.TryParse(to, out DateTime toDate))
            {
                // The upper bound is extended by 59.999 seconds so that a to value given to the
                // minute includes that whole minute. For example, "10:30" becomes 10:30:59.999,
                // and a date-only value covers its first minute.
                var toExpression = Expression.LessThanOrEqual(propertyExpression, GetExpression<T>(toDate.AddSeconds(59).AddMilliseconds(999), userTimeZone));
                conditions = conditions != null ? Expression.And(conditions, toExpression) : toExpression;
            }

            if (conditions == null)
            {
                // With neither bound parsable the predicate is 0 > 1, which is always false, so
                // this condition matches no rows.
                conditions = Expression.GreaterThan(Expression.Constant(0), Expression.Constant(1));
            }

            return Expression.Lambda<Func<T, bool>>(conditions, param);
        }

        /// <summary>
        /// Only for CompletedCaseDTO is the parsed bound moved into the user's zone (or the
        /// server's local zone when none is given) and then to UTC. Every other type compares
        /// against the parsed value unchanged.
        /// </summary>
        private static Expression GetExpression<T>(DateTime dateTime, TimeZoneInfo userTimeZone)
        {
            if (typeof(T) == typeof(CompletedCaseDTO))
            {
                var timeZoneInfo = TimeZoneInfo.Local;
                if (userTimeZone != null)
                {
                    timeZoneInfo = userTimeZone;
                }

                return Expression.Constant(TimeZoneInfo.ConvertTime(dateTime, timeZoneInfo).ToUniversalTime());
            }

            return Expression.Constant(dateTime);
        }

        /// <summary>
        /// Turns an operator expression such as "&gt;=5" or "2-5" into a comparison on the
        /// property. Anything it cannot turn into a condition becomes an always-false predicate.
        /// </summary>
        private static Expression<Func<T, bool>> GenerateNumericExpressionCondition<T>(
       ParameterExpression param,
       Expression propertyExpression,
       string value)
        {
            Expression conditions = null;
            Expression valueExpression;
            Expression rangeExpression;

            try
            {
                var math = numericRegex.Match(value);
                // Match never returns null; a non-zero Length means the pattern matched.
                if (math != null && math.Length > 0)
                {
                    var op = math.Groups["operator"].Value;
                    double optValue = 0;
                    if (double.TryParse(math.Groups["rightValue"].Value, out optValue))
                    {
                        // For a range, leftValue is the lower and rightValue the upper bound, both
                        // inclusive. For example, "2-5" matches 2 through 5. With an empty left
                        // value, as in "-5", parsing fails and the always-false fallback applies.
                        if (op.Equals("-"))
                        {
                            double minValue = 0;
                            if (double.TryParse(math.Groups["leftValue"].Value, out minValue))
                            {
                                // Bounds are parsed as double and converted to the property
                                // expression's type so the comparison types agree; a failed
                                // conversion is swallowed by the catch below.
                                conditions = Expression.GreaterThanOrEqual(propertyExpression, Expression.Constant(Convert.ChangeType(minValue, propertyExpression.Type)));
                                rangeExpression = Expression.LessThanOrEqual(propertyExpression, Expression.Constant(Convert.ChangeType(optValue, propertyExpression.Type)));
                                conditions = Expression.And(conditions, rangeExpression);
                            }
                        }
                        else
                        {
                            // A leftValue given with any operator other than "-" is ignored. For
                            // example, "3>5" yields property > 5.
                            valueExpression = Expression.Constant(Convert.ChangeType(optValue, propertyExpression.Type));
                            switch (op)
                            {
                                case ">":
                                    conditions = Expression.GreaterThan(propertyExpression, valueExpression);
                                    break;

                                case ">=":
                                    conditions = Expression.GreaterThanOrEqual(propertyExpression, valueExpression);
                                    break;

                                case "<":
                                    conditions = Expression.LessThan(propertyExpression, valueExpression);
                                    break;

                                case "<=":
                                    conditions = Expression.LessThanOrEqual(propertyExpression, valueExpression);
                                    break;

                                // Both spellings of inequality produce the same NotEqual
                                // comparison.
                                case "!=":
                                case "<>":
                                    conditions = Expression.NotEqual(propertyExpression, valueExpression);
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                //Ignore conversion errors
            }

            // No usable condition means a 0 > 1 predicate, so a malformed numeric filter hides
            // every row instead of showing all.
            if (conditions == null)
            {
                conditions = Expression.GreaterThan(Expression.Constant(0), Expression.Constant(1));
            }

            return Expression.Lambda<Func<T, bool>>(conditions, param);
        }

        /// <summary>
        /// Executes a query to fetch all matching data based on the filter query provided on the search.
        /// </summary>        
        /// <param name="filterQuery">Represents base query which will be used to fetch the data from the database.</param>
        /// <param name="connection">Represents a connection object which will be used to execute the query.</param>
        /// <param name="searchText">Represents search text in the filter query.</param>
        /// <param name="useLongQueryTimeout">Flag to enable long query timeout.</param>
        public static int ExecuteCount(string filterQuery, SqlConnection connection, string searchText, bool useLongQueryTimeout = false)
        {
            // Wraps the filtered query in COUNT(*), so the count reflects whatever WHERE and
            // search clauses filterQuery already holds.
            var recordCountQuery = string.Format(
                "SELECT COUNT(*) FROM ({0}) AS subquery",
                filterQuery);

            // sp_executesql runs the text with declared parameters, so @searchText referenced
            // inside filterQuery is bound as nvarchar(255).
            using (var command = new SqlCommand("sp_executesql", connection))
            {
                command.CommandType = System.Data.CommandType.StoredProcedure;
                command.Parameters.AddWithValue("@stmt", recordCountQuery);
                command.Parameters.AddWithValue("@params", "@searchText nvarchar(255)");
                // The search text is wrapped in % wildcards for LIKE, for example "ab" becomes
                // "%ab%".
                command.Parameters.AddWithValue("@searchText", GetSearchText(searchText));

                if (useLongQueryTimeout)
                {
                    // The long timeout is read from config key SqlLongOperationTimeout and
                    // defaults to 900 seconds; otherwise the command's default timeout applies.
                    command.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
                }

                // The cast assumes COUNT(*) returns an int; a null connection or closed reader
                // state is left to SqlCommand to report.
                return (int)command.ExecuteScalar();
            }
        }

        /// <summary>
        /// Executes a query to fetch the required data objects after applying paging and sorting.
        /// </summary>
        /// <typeparam name="T">Represents model of the objects which will be fetched.</typeparam>
        /// <param name="filterQuery">Represents base query which will be used to fetch the data from the database.</param>
        /// <param name="dataTableOptions">Represents the DataTable options used to manage the behavior of the DataTable.</param>
        /// <param name="connection">Represents a connection object which will be used to execute the query.</param>
        /// <param name="wrappingQuery"></param>
        /// <param name="useLongQueryTimeout">Flag to enable long query timeout.</param>
        public static List<T> ExecuteRead<T>(string filterQuery, DataTableParamsDTO dataTableOptions, SqlConnection connection, string wrappingQuery = "", bool useLongQueryTimeout = false) where T : new()
        {
            // Reads one page of rows into T by property name. Consecutive rows that share a key
            // value are merged into one item, and the collection-typed properties collect one
            // value per row.
            var result = new List<T>();
            PropertyInfo pkProperty = null;
            var readProperties = new List<PropertyInfo>();
            var enumerableProperties = new List<EnumerablePropertyInfo>();
            // Only properties with a DataTableSearchable attribute are read. Each goes to one of
            // three roles: key, collection, or plain column.
            foreach (var property in typeof(T).GetProperties())
            {
                var attribute = property.GetCustomAttributes<DataTableSearchable>().FirstOrDefault();
                if (attribute != null)
                {
                    if (attribute.IsKey)
                    {
                        // If more than one property is marked IsKey, the last one found is used.
                        // If none is marked, pkProperty stays null and reading the first row
                        // throws.
                        pkProperty = property;  //We assume the property is unique for all required send keys.
                    }
                    else if (property.PropertyType != typeof(string) && typeof(IEnumerable).IsAssignableFrom(property.PropertyType))
                    {
                        // Any non-string IEnumerable property is filled by appending one value
                        // from each row of the same key.
                        enumerableProperties.Add(new EnumerablePropertyInfo(property));
                    }
                    else
                    {
                        readProperties.Add(property);
                    }
                }
            }

            // Sort column, direction and search clause are baked into the SQL text; page bounds
            // and search text stay parameters.
            var recordSelectQuery = GetSortedAndPagedQuery<T>(filterQuery, dataTableOptions);
            if (!string.IsNullOrEmpty(wrappingQuery))
            {
                // wrappingQuery is a format string whose {0} receives the whole paged query,
                // letting callers join or select around the page.
                recordSelectQuery = string.Format(wrappingQuery, recordSelectQuery);
            }

            using (var command = new SqlCommand("sp_executesql", connection))
            {
                command.CommandType = System.Data.CommandType.StoredProcedure;
                command.Parameters.AddWithValue("@stmt", recordSelectQuery);
                // All three parameters are always declared and passed, even when the statement
                // does not use @searchText.
                command.Parameters.AddWithValue("@params", "@pageStart int, @pageLength int, @searchText nvarchar(255)");
                command.Parameters.AddWithValue("@pageStart", dataTableOptions.PageStart);
                command.Parameters.AddWithValue("@pageLength", dataTableOptions.PageLength);
                command.Parameters.AddWithValue("@searchText", GetSearchText(dataTableOptions.Search));

                if (useLongQueryTimeout)
                {
                    command.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
                }

                using (var reader = command.ExecuteReader())
                {
                    object lastEnumerable = null;
                    T currentItem = default(T);
                    // The do/while consumes the first row already read, so an empty result leaves
                    // the list empty.
                    if (reader.Read())
                    {
                        do
                        {
                            var pkEnumerable = reader[pkProperty.Name];
                            // The reader returns DBNull, not null, for a null key, so the first
                            // row always differs from the initial null. Rows for one key must be
                            // adjacent; a key that reappears later starts a second item.
                            if (!pkEnumerable.Equals(lastEnumerable))
                            {
                                currentItem = Activator.CreateInstance<T>();
                                pkProperty.SetValue(
                                    currentItem,
                                    pkEnumerable);

                                foreach (var property in readProperties)
                                {
                                    var readValue = reader[property.Name];
                                    property.SetValue(
                                        currentItem,
                                        readValue != DBNull.Value ? readValue : null);
                                }

                                // Collection properties are reset to their empty value before the
                                // append loop runs for the new item.
                                foreach (var enumerableProperty in enumerableProperties)
                                {
                                    enumerableProperty.PropertyInfo.SetValue(
                                        currentItem,
                                        enumerableProperty.Empty);
                                }

                                lastEnumerable = pkEnumerable;
                                result.Add(currentItem);
                            }

                            // This runs for every row, including the one that created the item.
                            // For example, three rows with key 7 give one item whose collections
                            // hold three values, with DBNull stored as null.
                            foreach (var enumerableProperty in enumerableProperties)
                            {
                                var currentValue = enumerableProperty.PropertyInfo.GetValue(currentItem);
                                var readValue = reader[enumerableProperty.PropertyInfo.Name];
                                enumerableProperty.PropertyInfo.SetValue(
                                    currentItem,
                                    enumerableProperty.Append(
                                        currentValue,
                                        readValue != DBNull.Value ? readValue : null));
                            }
                        }
                        while (reader.Read());
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Builds the full paged statement: quoted sort column, direction, and the filter query
        /// with its optional search clause.
        /// </summary>
        private static string GetSortedAndPagedQuery<T>(string filterQuery, DataTableParamsDTO tableParams)
        {
            // SortColumn falls back to Id, and any ] is doubled inside the brackets. For example,
            // a]b becomes [a]]b].
            var sortColumn = "[" + (tableParams.SortColumn ?? "Id").Replace("]", "]]") + "]";
            return string.Format(DATAGRID_PAGING_QUERY, sortColumn, tableParams.SortAscending ? "ASC" : "DESC", GetSearchQuery<T>(filterQuery, !string.IsNullOrEmpty(tableParams.Search) ? "@searchText" : string.Empty));
        }

        /// <summary>
        /// For example, "abc" becomes "%abc%". A null or empty value gives "%%", which LIKE matches
        /// against any non-null text.
        /// </summary>
        public static string GetSearchText(string searchText)
        {
            return $"%{searchText}%";
        }

        /// <summary>
        /// Appends the free-text clause to filterQuery. Each searchable property of T contributes
        /// one LIKE or custom condition, joined with OR inside an AND group.
        /// </summary>
        public static string GetSearchQuery<T>(string filterQuery, string search)
        {
            var searchableQuery = new StringBuilder(filterQuery);
            if (!string.IsNullOrEmpty(search))
            {
                // The check is a case-sensitive substring test on the raw query text.
                if (!filterQuery.Contains("WHERE"))
                {
                    searchableQuery.Append(@"WHERE ");
                }

                searchableQuery.Append(@"AND (");

                var isFirst = true;
                var searchableProperties = typeof(T).GetProperties()
                    .Where(p => p.GetCustomAttributes<DataTableSearchable>().Any(attribute => attribute.IsSearchable));

                foreach (var prop in searchableProperties)
                { 
                    var attribute = prop.GetCustomAttributes<DataTableSearchable>().FirstOrDefault();
                    if (!isFirst)
                    {
                        searchableQuery.Append("OR ");
                    }

                    // Without a custom condition, the default is prefix.[Name] LIKE search. For
                    // example, prefix c on property City gives c.[City] LIKE @searchText. A custom
                    // SQLSearchCondition is a format string whose {0} receives the search
                    // placeholder.
                    if (string.IsNullOrEmpty(attribute.SQLSearchCondition))
                    {
                        searchableQuery.AppendFormat(
                        "{0}{1}[{2}] LIKE {3} ",
                        attribute.SQLFieldPrefix,
                        string.IsNullOrEmpty(attribute.SQLFieldPrefix) ? string.Empty : ".",
                        prop.Name,
                        search);
                    }
                    else
                    {
                        searchableQuery.Append("(");
                        searchableQuery.AppendFormat(attribute.SQLSearchCondition, search);
                        searchableQuery.Append(") ");
                    }

                    isFirst = false;
                }

                searchableQuery.Append(")");
            }

            return searchableQuery.ToString();
        }

        /// <summary>
        /// The first result set becomes the grid rows as ExpandoObjects keyed by column name.
        /// Columns of later result sets are collected into a name/value map from which the two
        /// totals are read.
        /// </summary>
        public static DataTableResultDTO ExecuteSQLQuery(this IUnitOfWork unitOfWork, SqlCommand command, DataTableParamsDTO tableParams)
        {
            var result = new DataTableResultDTO
            {
                Echo = tableParams.Echo
            };

            var additionalDataMap = new Dictionary<string, object>();
            using (var reader = command.ExecuteReader())
            {
                var list = new List<ExpandoObject>();
                while (reader.Read())
                {
                    dynamic expando = new ExpandoObject();
                    IDictionary<string, object> expandoDictionary = expando;

                    for (var i = 0; i < reader.FieldCount; i++)
                    {
                        // Dictionary Add throws when two columns in the first result set share a
                        // name; DBNull values are stored unchanged.
                        expandoDictionary.Add(new KeyValuePair<string, object>(reader.GetName(i), reader.GetValue(i)));
                    }

                    list.Add(expando);
                }

                // Every later result set is flattened into the same map, so a column name repeated
                // in any of them makes Add throw.
                while (reader.NextResult())
                {
                    while (reader.Read())
                    {
                        for (var i = 0; i < reader.FieldCount; i++)
                        {
                            additionalDataMap.Add(reader.GetName(i), reader.GetValue(i));
                        }
                    }
                }

                var data = list.ToArray();
                result.Data = data;

                if (additionalDataMap.TryGetValue("TotalRecords", out var totalRecords))
                {
                    // The unboxing cast requires the column to hold an int; a bigint or decimal
                    // total throws InvalidCastException.
                    result.TotalRecords = (int)totalRecords;
                }

                if (additionalDataMap.TryGetValue("TotalDisplayedRecords", out var totalDisplayedRecords))
                {
                    result.TotalDisplayedRecords = (int)totalDisplayedRecords;
                }
                else
                {
                    // Without a separate filtered count, the filtered total equals the overall
                    // total, and both are 0 when neither column is present.
                    result.TotalDisplayedRecords = result.TotalRecords;
                }
            }

            return result;
        }

        /// <summary>
        /// Same reading scheme as the untyped overload, but rows are mapped to T by the unit of
        /// work, and the whole map is exposed as AdditionalData.
        /// </summary>
        public static DataTableResultDTO<T> ExecuteSQLQuery<T>(this IUnitOfWork unitOfWork, SqlCommand command, DataTableParamsDTO tableParams)
        {
            var result = new DataTableResultDTO<T>
            {
                Echo = tableParams.Echo
            };

            var additionalDataMap = new Dictionary<string, object>();
            using (var reader = command.ExecuteReader())
            {
                // ToArray consumes the first result set before NextResult moves the reader on to
                // the totals.
                var data = unitOfWork.Translate<T>(reader).ToArray();
                result.Data = data;

                while (reader.NextResult())
                {
                    while (reader.Read())
                    {
                        for (var i = 0; i < reader.FieldCount; i++)
                        {
                            additionalDataMap.Add(reader.GetName(i), reader.GetValue(i));
                        }
                    }
                }

                result.AdditionalData = additionalDataMap;

                if (additionalDataMap.TryGetValue("TotalRecords", out var totalRecords))
                {
                    result.TotalRecords = (int)totalRecords;
                }

                if (additionalDataMap.TryGetValue("TotalDisplayedRecords", out var totalDisplayedRecords))
                {
                    result.TotalDisplayedRecords = (int)totalDisplayedRecords;
                }
                else
                {
                    result.TotalDisplayedRecords = result.TotalRecords;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns an ORDER BY term for caller-built SQL, for example [Name] DESC, or an empty
        /// string when no sort is requested.
        /// </summary>
        public static string GetSqlSort(this DataTableParamsDTO tableParams)
        {
            if (!tableParams.IsSort)
            {
                return string.Empty;
            }

            return @"[" + tableParams.SortColumn?.Replace("]", "]]") + @"]" + (tableParams.SortAscending ? " ASC" : " DESC");
        }

        /// <summary>
        /// Converts the zero-based PageStart into a one-based first row. Together with the end
        /// index, PageStart 20 and PageLength 10 give rows 21 to 30 inclusive.
        /// </summary>
        public static int GetSqlIndexStart(this DataTableParamsDTO tableParams)
        {
            return tableParams.PageStart + 1;
        }

        public static int GetSqlIndexEnd(this DataTableParamsDTO tableParams)
        {
            // Inclusive one-based last row of the page; with PageLength 0 the end is lower than
            // the start.
            return tableParams.PageStart + tableParams.PageLength;
        }

        public static string GetSqlAdvancedFilter(this DataTableParamsDTO tableParams)
        {
            return GetSqlAdvancedFilter(tableParams.AdvancedFilter, tableParams.UserTimeZone);
        }

        /// <summary>
        /// Yields the LIKE pattern only when IsSearch is set; otherwise an empty string, which
        /// callers can test for.
        /// </summary>
        public static string GetSqlSearchText(this DataTableParamsDTO tableParams)
        {
            if (!tableParams.IsSearch)
            {
                return string.Empty;
            }

            return GetSearchText(tableParams.Search);
        }

        /// <summary>
        /// Builds a parenthesised SQL predicate of all advanced filter conditions joined with AND,
        /// or an empty string when there are none. Unlike the expression builder, conditions with
        /// blank values are not skipped.
        /// </summary>
        public static string GetSqlAdvancedFilter(IEnumerable<AdvancedFilterConditionDTO> advancedFilter, TimeZoneInfo userTimeZone)
        {
            var sql = string.Empty;
            if (advancedFilter != null && advancedFilter.Any())
            {
                IList<string> conditions = new List<string>();
                foreach (var condition in advancedFilter)
                {
                    // Column names are bracket-quoted with any ] doubled, the same escaping used
                    // for sort columns.
                    var name = condition.Name?.Replace("]", "]]");
                    var conditionType = condition.Type?.ToLower() ?? string.Empty;
                    switch (conditionType)
                    {
                        case "date":
                        case "datetime":
                            // Each parsable bound adds its own comparison, so one date filter can
                            // contribute zero, one or two conditions. Given a user time zone,
                            // bounds are taken as that zone's local time and converted to UTC.
                            if (DateTime.TryParse(condition.Value, out var dateFrom))
                            {
                                if (userTimeZone != null)
                                {
                                    dateFrom = TimeZoneInfo.ConvertTimeToUtc(dateFrom, userTimeZone);
                                }

                                // The s format gives the sortable yyyy-MM-ddTHH:mm:ss form. The
                                // upper bound here is not extended to the end of the minute as in
                                // the expression builder.
                                conditions.Add($@"[{name}] >= '{dateFrom:s}'");
                            }

                            if (DateTime.TryParse(condition.OtherValue, out var dateTo))
                            {
                                if (userTimeZone != null)
                                {
                                    dateTo = TimeZoneInfo.ConvertTimeToUtc(dateTo, userTimeZone);
                                }

                                conditions.Add($@"[{name}] <= '{dateTo:s}'");
                            }

                            break;
                        case "enum":
                            // GetFormattedEnumCondition always returns a string, so the
                            // empty-string fallback is not reached.
                            conditions.Add(GetFormattedEnumCondition(condition.Name, condition.Value) ?? "");
                            break;
                        case "boolean":
                            conditions.Add($@"[{name}] = {InputSanitizer.SanitizeString(condition.Value)}");
                            break;
                        case "numeric":
                            // Uses the same operator pattern as the expression builder; values
                            // that do not match fall back to a text LIKE on the column cast to
                            // NVARCHAR.
                            var math = numericRegex.Match(condition.Value);
                            if (math != null && math.Length > 0)
                            {
                                var op = math.Groups["operator"].Value;
                                var optionalValue = 0.0d;
                                if (!double.TryParse(math.Groups["rightValue"].Value, out optionalValue))
                                {
                                    // continue moves to the next filter condition, so an
                                    // unparsable number adds nothing for this filter.
                                    continue;
                                }

                                if (op.Equals("-"))
                                {
                                    var minValue = 0.0d;
                                    if (!double.TryParse(math.Groups["leftValue"].Value, out minValue))
                                    {
                                        continue;
                                    }

                                    // BETWEEN is inclusive at both ends. For example, "2-5" gives
                                    // [Col] BETWEEN 2 AND 5.
                                    conditions.Add($@"[{name}] BETWEEN {minValue} AND {optionalValue}");
                                    continue;
                                }

                                // != is rewritten to <>, and the other operators are emitted as
                                // typed. For example, ">=10" gives [Col] >= 10.
                                op = op.Equals("!=") ? "<>" : op;
                                conditions.Add($@"[{name}] {op} {optionalValue}");
                            }
                            else
                            {
                                conditions.Add($@"CAST([{name}] AS NVARCHAR) LIKE '%{InputSanitizer.SanitizeString(condition.Value)}%'");
                            }

                            break;
                        default:
                            conditions.Add($@"[{name}] LIKE '%{InputSanitizer.SanitizeString(condition.Value)}%'");
                            break;
                    }
                }

                if (conditions.Any())
                {
                    // For example, two conditions give ([A] >= 1 AND [B] LIKE '%x%').
                    sql = $@"({string.Join(" AND ", conditions)})";
                }
            }

            return sql;
        }

        /// <summary>
        /// An integer value is emitted unquoted and anything else as a quoted literal. For example,
        /// 3 gives [Status] = 3, while a name gives [Status] = 'name' after sanitising.
        /// </summary>
        public static string GetFormattedEnumCondition(string name, string value)
        {
            string condition = string.Empty;
            int result = 0;
            name = name?.Replace("]", "]]");
            if (!int.TryParse(value, out result))
            {
                condition = $@"[{name}] = '{InputSanitizer.SanitizeString(value)}'";
            }
            else
            {
                condition = $@"[{name}] = {InputSanitizer.SanitizeString(value)}";
            }

            return condition;
        }

        /// <summary>
        /// Reads a quick-filter entry as T. A missing key, a missing map, or an
        /// InvalidCastException during conversion yields default(T).
        /// </summary>
        public static T GetQuickFilterParam<T>(this DataTableParamsDTO tableParams, string key)
        {
            if (tableParams.QuickFilter != null
                && tableParams.QuickFilter.ContainsKey(key))
            {
                var value = tableParams.QuickFilter[key];
                // A value that already has type T is returned without conversion.
                if (value is T t)
                {
                    return t;
                }

                try
                {
                    // Only InvalidCastException is caught here; a FormatException or
                    // OverflowException from ChangeType reaches the caller.
                    return (T)Convert.ChangeType(value, typeof(T));
                }
                catch (InvalidCastException)
                {
                    //Ignore cast to default(T) value
                }
            }

            return default(T);
        }

        /// <summary>
        /// Returns midnight of the first day of the week containing dateTime, under the current
        /// thread culture's first weekday.
        /// </summary>
        private static DateTime GetStartOfWeek(DateTime dateTime)
        {
            // Get the first day of the week, which depends on the current culture.
            DayOfWeek firstDayOfWeek = Thread.CurrentThread.CurrentCulture.DateTimeFormat.FirstDayOfWeek;

            // Get the day of week of the given date.
            DayOfWeek ourDayOfWeek = dateTime.DayOfWeek;

            // Subtract the given day of week from the first day of the week. For example,
            // if the first day of the week is Monday and the given date's day
            // of the week is Wednesday, x equals -2 days (Monday - Wednesday = -2).
            // The end result is that we subtract 2 days from the given date to get the
            // first day of the week.
            int dateDiff = (int)ourDayOfWeek - (int)firstDayOfWeek;
            // Wrap-around case. For example, with Monday as first day and a Sunday date, 0 - 1 =
            // -1 becomes 6, so the date moves back six days to Monday.
            if (dateDiff < 0)
            {
                dateDiff += 7;
            }

            DateTime firstDayInWeek = dateTime.AddDays(-dateDiff);

            //Need the start of day
            return firstDayInWeek.Date;
        }


        /// <summary>
        /// Maps a quick-filter keyword to a UTC date range whose upper end is exclusive for today,
        /// week and month. "all", an empty value, or an unknown keyword leaves both ends null.
        /// </summary>
        public static void GetDateIntervalFromQuickFilter(this DataTableParamsDTO tableParams, string key, out DateTime? from, out DateTime? to)
        {
            from = null;
            to = null;

            var quickFilter = GetQuickFilterParam<string>(tableParams, key);
            // "all" is matched case-insensitively, but the keywords in the switch below are
            // matched case-sensitively.
            if (!string.IsNullOrEmpty(quickFilter) && !quickFilter.Equals("all", StringComparison.CurrentCultureIgnoreCase))
            {
                switch (quickFilter)
                {
                    // From today's UTC midnight to the next midnight.
                    case "today":
                        from = DateTime.UtcNow.Date;
                        to = from.Value.AddDays(1);
                        break;
                    case "week":
                        // Week start follows the current culture, and the range spans seven days
                        // from it.
                        from = GetStartOfWeek(DateTime.UtcNow.Date);
                        to = from.Value.AddDays(7);
                        break;
                    case "month":
                        // From the first of the current UTC month to the first of the next month.
                        from = new DateTime(DateTime.UtcNow.Date.Year, DateTime.UtcNow.Date.Month, 1);
                        to = from.Value.AddMonths(1);
                        break;
                    // Custom bounds come from entries named key_from and key_to. Each missing
                    // bound defaults to today's UTC date, and both are used as given, without
                    // end-of-day extension.
                    case "custom":
                        var fromString = GetQuickFilterParam<string>(tableParams, $"{key}_from");
                        var fromTime = DateTime.UtcNow.Date;
                        if (fromString != null)
                        {
                            // When parsing fails, TryParse sets the out value to
                            // DateTime.MinValue, replacing the today default.
                            DateTime.TryParse(fromString, out fromTime);
                        }

                        from = fromTime;

                        var toString = GetQuickFilterParam<string>(tableParams, $"{key}_to");
                        var toTime = DateTime.UtcNow.Date;
                        if (toString != null)
                        {
                            DateTime.TryParse(toString, out toTime);
                        }

                        to = toTime;
                        break;
                }
            }
        }

        /// <summary>
        /// Builds grid parameters from REST-style query values. Absent offset and limit keep the
        /// DTO defaults.
        /// </summary>
        public static DataTableParamsDTO FromQueryStringParams(int? offset, int? limit, string sort, string search, string filter = null)
        {
            var tableParams = new DataTableParamsDTO();
            if (offset.HasValue)
            {
                tableParams.PageStart = offset.Value;
            }

            if (limit.HasValue)
            {
                tableParams.PageLength = limit.Value;
            }

            if (!string.IsNullOrWhiteSpace(sort))
            {
                tableParams.IsSort = true;
                // The first character gives the direction: '+' means ascending and anything else
                // descending. For example, "-Name" sorts Name descending.
                tableParams.SortAscending = sort[0] == '+';
                // The direction character is always stripped, so a sort value without one loses
                // the first letter of the column name.
                tableParams.SortColumn = InputSanitizer.SanitizeString(sort.Substring(1));
            }

            if (!string.IsNullOrEmpty(search))
            {
                tableParams.IsSearch = true;
                tableParams.Search = InputSanitizer.SanitizeString(search);
            }

            return tableParams;
        }
        #endregion
        #region local variables

        /// <summary>
        /// Captures an optional digit run, an operator (-, &gt;, &gt;=, &lt;, &lt;=, &lt;&gt; or
        /// !=), and a required digit run, across the whole string. Examples: "2-5" gives left 2,
        /// operator -, right 5; "&gt;=10" gives operator &gt;=, right 10. Signs, decimals and
        /// spaces do not match.
        /// </summary>
        private static Regex numericRegex = new Regex(
          @"^(?<leftValue>\d*)(?<operator>(\-|\>|\>\=|\<|\<\=|\<\>|\!=))(?<rightValue>\d+)$", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);

        #endregion
    }
}
