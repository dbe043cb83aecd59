/*
 * Turns paging, sorting, free-text search and field filter input into either LINQ expression trees
 * that run over an in-memory sequence, or SQL text fragments for a query built elsewhere. On the
 * in-memory path, GetDataTableResult copies the sequence to an array and applies, in order, an OR
 * search over properties marked DataTableSearchable and an AND of per-field conditions parsed from
 * the ';'-separated filter. It then counts the remaining rows and sorts and pages them. On the SQL
 * path, GetSqlFilterAndSearchConditions, the GetSqlSort overloads and the index helpers return
 * strings for the caller to put into its statement. Both paths share numericRegex,
 * ParseAdvancedFilter and the DataTableSearchable attribute.
 */
using CommandCenter.API;
using CommandCenter.API.Attributes;
using CommandCenter.API.Definition;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Torrira.Globalization;

namespace CommandCenter.WebAPI
{
/// <summary>
/// Stateless helpers; the only shared state is the three read-only static fields below, which are
/// built once and only read afterwards.
/// </summary>
public static class DataTableHelper
{
    /// <summary>
    /// Matches optional digits, one comparison or range operator, then required digits. For
    /// example, "10-20" gives leftValue 10, operator "-" and rightValue 20, and "&gt;=5" gives an
    /// empty leftValue. Because of the anchors, the regex backtracks from "&gt;" to "&gt;=" when
    /// "=" follows. A bare "5" has no operator, so it does not match.
    /// </summary>
    private static readonly Regex numericRegex = new Regex(@"^(?<leftValue>\d*)(?<operator>(\-|\>|\>\=|\<|\<\=|\<\>|\!=))(?<rightValue>\d+)$", RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Singleline);
    /// <summary>
    /// Accepts only word characters, dots and '+'. Sort columns and filter names must pass this
    /// before they are written into SQL text.
    /// </summary>
    private static readonly Regex sqlIdentifierRegex = new Regex(@"^[\w\.\+]+$", RegexOptions.Compiled);
    /// <summary>
    /// Property types that send a filter to the numeric branch even when its Type is not "numeric".
    /// Nullable properties are checked by their underlying type.
    /// </summary>
    private static readonly HashSet<Type> numericTypes = new HashSet<Type>()
        {
            typeof(int),
            typeof(uint),
            typeof(long),
            typeof(ulong),
            typeof(byte),
            typeof(sbyte),
            typeof(short),
            typeof(ushort),
            typeof(float),
            typeof(double),
            typeof(decimal),
        };

    /// <summary>
    /// The first character of sort is always removed and read as the direction: "+Name" is
    /// ascending on Name, and any other first character means descending. Offset and limit are
    /// copied only when present, so DataTableParams keeps its own defaults otherwise.
    /// </summary>
    public static DataTableParams FromQueryStringParams(int? offset, int? limit, string sort, string search, string filter = null)
    {
        var dataTableParams = new DataTableParams();

        if (offset.HasValue)
        {
            dataTableParams.PageStart = offset.Value;
        }

        if (limit.HasValue)
        {
            dataTableParams.PageLength = limit.Value;
        }

        if (!string.IsNullOrWhiteSpace(sort))
        {
            dataTableParams.IsSort = true;
            dataTableParams.SortAscending = sort[0] == '+';
            dataTableParams.SortColumn = sort.Substring(1);
        }

        if (!string.IsNullOrEmpty(search))
        {
            dataTableParams.IsSearch = true;
            dataTableParams.Search = search;
        }

        return dataTableParams;
    }

    /// <summary>
    /// TotalRecords is counted before search and filter, and TotalDisplayedRecords after them but
    /// before paging. Sorting must come before Skip and Take so that a page is a slice of the
    /// sorted order.
    /// </summary>
    public static DataTableResult<T> GetDataTableResult<T>(this IEnumerable<T> value, string language, int? offset, int? limit, string sort, string search, string filter = null, bool includePiiFieldsInSearch = true)
    {
        var result = new DataTableResult<T>();
        // Materialising here makes every later step run as LINQ to Objects on a fixed snapshot, so
        // the two counts and the page all see the same rows.
        IQueryable<T> queryable = value.ToArray().AsQueryable();

        result.TotalRecords = queryable.Count();

        if (!string.IsNullOrWhiteSpace(search))
        {
            queryable = GenerateSearchCondition(queryable, search, includePiiFieldsInSearch);
        }
        if (!string.IsNullOrWhiteSpace(filter))
        {
            queryable = GenerateAdvancedFilterCondition(queryable, ParseAdvancedFilter(filter), language);
        }

        result.TotalDisplayedRecords = queryable.Count();

        if (!string.IsNullOrWhiteSpace(sort))
        {
            // The raw sort text goes to the string overload of OrderBy, not to the sign-parsing
            // used by FromQueryStringParams.
            queryable = queryable.OrderBy(sort);
        }
        if (offset.HasValue)
        {
            queryable = queryable.Skip(offset.Value);
        }
        if (limit.HasValue)
        {
            queryable = queryable.Take(limit.Value);
        }
        result.Data = queryable.ToArray();

        result.Language = language;

        return result;
    }

    public static QuickFilter ParseQuickFilter(string filter, string language)
    {
        return new QuickFilter(filter, language);
    }

    /// <summary>
    /// Builds a single predicate p =&gt; prop1 matches || prop2 matches || …, where each property
    /// value is turned into lowercase text and tested with Contains against the lowercased search.
    /// If no property qualifies, the queryable is returned unchanged.
    /// </summary>
    private static IQueryable<T> GenerateSearchCondition<T>(IQueryable<T> queryable, string search, bool includePiiFieldsInSearch)
    {
        Expression searchExpression = null;
        Expression<Func<T, bool>> lambdaSearch = null;
        var properties = typeof(T).GetProperties();
        ParameterExpression searchParameter = Expression.Parameter(typeof(T), "p");
        // The search text is lowercased once here, and each string value is lowercased in the
        // tree, so the comparison ignores case.
        ConstantExpression searchText = Expression.Constant(search.ToLower(), typeof(string));
        MethodInfo containStringMethod = typeof(string).GetMethod("Contains", new Type[] { typeof(string) });

        var searchableProperties = properties.Where((p) => p.GetCustomAttribute<DataTableSearchable>() != null);
        if (!includePiiFieldsInSearch)
        {
            // When PII is excluded, properties whose attribute sets IsPersonalInformation are
            // dropped from the OR.
            searchableProperties = searchableProperties.Where((p) => !p.GetCustomAttribute<DataTableSearchable>().IsPersonalInformation);
        }
        foreach (PropertyInfo propInfo in searchableProperties)
        {
            Expression property = Expression.Property(searchParameter, propInfo.Name);

            Expression<Func<T, bool>> lambda;
            // Only a property declared exactly as IEnumerable<string> takes the Any branch. Its
            // elements are compared as stored, without the ToLower step.
            if (propInfo.PropertyType == typeof(IEnumerable<string>))
            {
                lambda = GenerateAnyCondition<T>(searchParameter, property, containStringMethod, searchText);
            }
            else
            {
                if (propInfo.PropertyType != typeof(string))
                {
                    // Non-string values are turned into text with their own ToString. For a
                    // Nullable, that call yields an empty string when there is no value.
                    bool isNullable = propInfo.PropertyType.IsGenericType && propInfo.PropertyType.GetGenericTypeDefinition() == typeof(Nullable<>);
                    MethodInfo toStringMethod = propInfo.PropertyType.GetMethod("ToString", Type.EmptyTypes);
                    if (isNullable)
                    {
                        property = Expression.Coalesce(property, Expression.Default(propInfo.PropertyType));
                    }
                    property = Expression.Call(property, toStringMethod);
                }

                // A null string becomes empty, so ToLower and Contains never run on null.
                property = Expression.Coalesce(property, Expression.Constant(string.Empty));
                property = Expression.Call(property, typeof(string).GetMethod("ToLower", Type.EmptyTypes));
                lambda = Expression.Lambda<Func<T, bool>>(Expression.Call(property, containStringMethod, searchText), searchParameter);
            }

            // lambdaSearch serves only as a "first property seen" flag. Every lambda shares
            // searchParameter, so their bodies can be joined without rebinding.
            if (lambdaSearch == null)
                searchExpression = lambda.Body;
            else
                searchExpression = Expression.OrElse(searchExpression, lambda.Body);

            lambdaSearch = lambda;
        }
        if (searchExpression != null)
        {
            Expression<Func<T, bool>> final = Expression.Lambda<Func<T, bool>>(searchExpression, new[] { searchParameter });
            queryable = queryable.Where(final);
        }
        return queryable;
    }

    /// <summary>
    /// Each condition with a Value or an OtherValue is matched to a public instance property by
    /// case-insensitive name. Names that match no property are ignored. The branch is picked by
    /// Type, which defaults to "text", and every resulting body is joined with Expression.And, so a
    /// row must satisfy all of them.
    /// </summary>
    private static IQueryable<T> GenerateAdvancedFilterCondition<T>(IQueryable<T> queryable, IEnumerable<AdvancedFilterCondition> advancedFilter, string language)
    {
        Expression advancedFilterExpression = null;
        Expression<Func<T, bool>> lambdaAdvancedFilter = null;
        ParameterExpression advancedFilterParameter = Expression.Parameter(typeof(T), "p");

        MethodInfo containStringMethod = typeof(string).GetMethod("Contains", new Type[] { typeof(string) });
        TypeInfo propertyInfo = typeof(T).GetTypeInfo();

        foreach (AdvancedFilterCondition filterCondition in advancedFilter)
        {
            if (!string.IsNullOrWhiteSpace(filterCondition.Value) || !string.IsNullOrWhiteSpace(filterCondition.OtherValue))
            {
                PropertyInfo prop = propertyInfo.GetProperty(filterCondition.Name, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
                var isNullable = prop != null && prop.PropertyType.IsGenericType && prop.PropertyType.GetGenericTypeDefinition() == typeof(Nullable<>);
                var propUnderlyingType = isNullable ? Nullable.GetUnderlyingType(prop.PropertyType) : prop?.PropertyType;
                if (prop != null)
                {

                    Expression propertyExpression = Expression.Property(advancedFilterParameter, prop.Name);
                    Expression<Func<T, bool>> lambda = null;
                    string filterType = (filterCondition.Type ?? "text");
                    if (filterType.Equals("enum", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // For enums, a string property is compared to the raw value. Otherwise the
                        // value is parsed as an int and converted to the property type, so "2"
                        // matches the enum member whose value is 2.
                        Expression value = propertyExpression.Type == typeof(string) ? Expression.Constant(filterCondition.Value) : Expression.Constant(int.Parse(filterCondition.Value), typeof(int));
                        lambda = Expression.Lambda<Func<T, bool>>(Expression.Equal(
                            propertyExpression,
                            Expression.Convert(value, propertyExpression.Type)), advancedFilterParameter);
                    }
                    else if (filterType.Equals("boolean", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // The filter value becomes a constant boolean, true only when it is
                        // exactly "1", and the property is compared for equality with it.
                        Expression constantExpression = Expression.Equal(Expression.Constant(filterCondition.Value), Expression.Constant("1"));
                        lambda = Expression.Lambda<Func<T, bool>>(Expression.Equal(propertyExpression, constantExpression), advancedFilterParameter);
                    }
                    else if (filterType.Equals("date", StringComparison.InvariantCultureIgnoreCase) || filterType.Equals("datetime", StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (isNullable)
                        {
                            // A null date is replaced by DateTime's default before the range
                            // comparison.
                            propertyExpression = Expression.Coalesce(propertyExpression, Expression.Default(typeof(DateTime)));
                        }
                        lambda = GenerateDateRangeCondition<T>(advancedFilterParameter, propertyExpression, language, filterCondition.Value, filterCondition.OtherValue);
                    }
                    else if ((filterType.Equals("numeric", StringComparison.InvariantCultureIgnoreCase) || numericTypes.Contains(propUnderlyingType)) && numericRegex.IsMatch(filterCondition.Value))
                    {
                        if (isNullable)
                        {
                            propertyExpression = Expression.Coalesce(propertyExpression, Expression.Default(typeof(double)));
                        }
                        lambda = GenerateNumericExpressionCondition<T>(advancedFilterParameter, propertyExpression, language, filterCondition.Value);
                    }
                    else
                    {
                        // This is the same lowercase text Contains technique as the free-text
                        // search, applied to one property.
                        ConstantExpression valueExpression = Expression.Constant(filterCondition.Value.ToLower(), typeof(string));
                        if (prop.PropertyType != typeof(string))
                        {
                            MethodInfo toStringFilterMethod = prop.PropertyType.GetMethod("ToString", Type.EmptyTypes);
                            if (isNullable)
                            {
                                propertyExpression = Expression.Coalesce(propertyExpression, Expression.Default(prop.PropertyType));
                            }
                            propertyExpression = Expression.Call(propertyExpression, toStringFilterMethod);
                        }

                        propertyExpression = Expression.Coalesce(propertyExpression, Expression.Constant(string.Empty));
                        propertyExpression = Expression.Call(propertyExpression, typeof(string).GetMethod("ToLower", Type.EmptyTypes));
                        lambda = Expression.Lambda<Func<T, bool>>(Expression.Call(propertyExpression, containStringMethod, valueExpression), advancedFilterParameter);
                    }
                    if (lambda != null)
                    {
                        // The bodies are combined with Expression.And, the non-short-circuit
                        // operator, which on bool operands still yields a logical conjunction,
                        // with both sides evaluated.
                        if (lambdaAdvancedFilter == null)
                            advancedFilterExpression = lambda.Body;
                        else
                            advancedFilterExpression = Expression.And(advancedFilterExpression, lambda.Body);

                        lambdaAdvancedFilter = lambda;
                    }
                }
            }
        }
        if (advancedFilterExpression != null)
        {
            Expression<Func<T, bool>> final = Expression.Lambda<Func<T, bool>>(advancedFilterExpression, new[] { advancedFilterParameter });
            queryable = queryable.Where(final);
        }
        return queryable;
    }

    /// <summary>
    /// Splits on ';' and drops empty pieces. Each piece is parsed by the AdvancedFilterCondition
    /// constructor. A blank filter yields an empty sequence.
    /// </summary>
    private static IEnumerable<AdvancedFilterCondition> ParseAdvancedFilter(string filter)
    {
        if (!string.IsNullOrWhiteSpace(filter))
        {
            return filter.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select((f) => new AdvancedFilterCondition(f));
        }
        return Enumerable.Empty<AdvancedFilterCondition>();
    }

    /// <summary>
    /// Builds p =&gt; p.Prop.Any(s =&gt; s.Contains(value)). The two-parameter Any overload (source
    /// and predicate) is found by reflection and closed over string.
    /// </summary>
    private static Expression<Func<T, bool>> GenerateAnyCondition<T>(ParameterExpression param, Expression propertyExpression, MethodInfo containMethod, Expression valueExpression)
    {
        ParameterExpression anyParameter = Expression.Parameter(typeof(string), "s");
        var method = typeof(Enumerable).GetMethods().Where(m => m.Name == "Any" && m.GetParameters().Length == 2).Single().MakeGenericMethod(typeof(string));
        var containLambda = Expression.Lambda<Func<string, bool>>(Expression.Call(anyParameter, containMethod, valueExpression), anyParameter);
        return Expression.Lambda<Func<T, bool>>(Expression.Call(method, propertyExpression, containLambda), param);
    }

    /// <summary>
    /// Culture-aware range on a DateTime expression. Either bound may be missing, and a missing
    /// bound adds no comparison. If neither parses, the result is the constant 0 &gt; 1, which
    /// matches no row.
    /// </summary>
    private static Expression<Func<T, bool>> GenerateDateRangeCondition<T>(ParameterExpression param, Expression propertyExpression, string language, string from, string to)
    {
        Expression exp = null;
        Expression exp2 = null;
        DateTime fromDateTime, toDateTime;
        // The language must be a valid culture name, because the CultureInfo constructor throws
        // otherwise.
        var culture = new CultureInfo(language);
        // NoCurrentDateDefault makes a time-only string take the minimum date instead of today's
        // date.
        if (DateTime.TryParse(from, culture, DateTimeStyles.NoCurrentDateDefault, out fromDateTime))
        {
            ConstantExpression fromExpression = Expression.Constant(fromDateTime);
            exp = Expression.GreaterThanOrEqual(propertyExpression, fromExpression);
        }
        if (DateTime.TryParse(to, culture, DateTimeStyles.NoCurrentDateDefault, out toDateTime))
        {
            // When both ends parse to the same midnight, the upper bound moves to 23:59:59 of that
            // day. For example, choosing one day for both ends then covers that whole day instead
            // of only its first instant.
            if (toDateTime == fromDateTime && toDateTime.TimeOfDay == TimeSpan.Zero)
            {
                toDateTime = toDateTime.AddDays(1).AddSeconds(-1);
            }
            ConstantExpression toExpression = Expression.Constant(toDateTime);
            exp2 = Expression.LessThanOrEqual(propertyExpression, toExpression);
            exp = exp == null ? exp2 : Expression.And(exp, exp2);
        }
        if (exp == null)
        {
            exp = Expression.GreaterThan(Expression.Constant(0), Expression.Constant(1));
        }
        return Expression.Lambda<Func<T, bool>>(exp, param);
    }

    /// <summary>
    /// Turns one numeric filter into a comparison. For example, "10-20" becomes &gt;= 10 and &lt;=
    /// 20, and "&gt;5" becomes &gt; 5. Any parse, conversion or expression-building exception is
    /// swallowed, and the condition then becomes the constant false 0 &gt; 1.
    /// </summary>
    private static Expression<Func<T, bool>> GenerateNumericExpressionCondition<T>(ParameterExpression param, Expression propertyExpression, string language, string value)
    {
        Expression exp = null;
        Expression exp2 = null;
        try
        {
            var match = numericRegex.Match(value);
            if (match != null && match.Length > 0)
            {
                var op = match.Groups["operator"].Value;
                double rightValueDouble = 0;
                var culture = new CultureInfo(language);
                // Digits are parsed with the request culture. Convert.ChangeType below casts the
                // double to the property expression's type, so on an int property 20.0 becomes 20.
                if (double.TryParse(match.Groups["rightValue"].Value, NumberStyles.Any, culture, out rightValueDouble))
                {
                    if (op.Equals("-"))
                    {
                        double leftValueDouble = 0;
                        // In "-5" leftValue is empty, so this parse fails and the condition stays
                        // null, which means it matches nothing. For any operator other than "-",
                        // leftValue is ignored.
                        if (double.TryParse(match.Groups["leftValue"].Value, NumberStyles.Any, culture, out leftValueDouble))
                        {
                            exp = Expression.GreaterThanOrEqual(propertyExpression, Expression.Constant(Convert.ChangeType(leftValueDouble, propertyExpression.Type)));
                            exp2 = Expression.LessThanOrEqual(propertyExpression, Expression.Constant(Convert.ChangeType(rightValueDouble, propertyExpression.Type)));
                            exp = Expression.And(exp, exp2);
                        }
                    }
                    else
                    {
                        exp2 = Expression.Constant(Convert.ChangeType(rightValueDouble, propertyExpression.Type));
                        switch (op)
                        {
                            case ">":
                                exp = Expression.GreaterThan(propertyExpression, exp2);
                                break;
                            case ">=":
                                exp = Expression.GreaterThanOrEqual(propertyExpression, exp2);
                                break;
                            case "<":
                                exp = Expression.LessThan(propertyExpression, exp2);
                                break;
                            case "<=":
                                exp = Expression.LessThanOrEqual(propertyExpression, exp2);
                                break;
                            case "<>":
                            case "!=":
                                exp = Expression.NotEqual(propertyExpression, exp2);
                                break;
                        }
                    }
                }
            }
        }
        catch (Exception)
        { }
        if (exp == null)
        {
            exp = Expression.GreaterThan(Expression.Constant(0), Expression.Constant(1));
        }
        return Expression.Lambda<Func<T, bool>>(exp, param);
    }

    /// <summary>
    /// Wraps the column in brackets and doubles any ']' inside it, so "Na]me" becomes "[Na]]me]
    /// ASC". If sorting is off, it returns an empty string.
    /// </summary>
    public static string GetSqlSort(DataTableParams tableParams)
    {
        if (!tableParams.IsSort)
            return string.Empty;
        string direction = tableParams.SortAscending ? " ASC" : " DESC";
        return $"[{tableParams.SortColumn?.Replace("]", "]]")}]{direction}";
    }

    /// <summary>
    /// One-based, inclusive row bounds for the current page. For example, PageStart 20 and
    /// PageLength 10 give rows 21 through 30.
    /// </summary>
    public static int GetSqlIndexStart(DataTableParams tableParams)
    {
        return tableParams.PageStart + 1;
    }

    public static int GetSqlIndexEnd(DataTableParams tableParams)
    {
        return tableParams.PageStart + tableParams.PageLength;
    }

    public static string GetSearchQuery<T>(string search, bool includePiiFields, Dictionary<string, string> sqlFieldMapping)
    {
        StringBuilder searchBuilder = new StringBuilder();
        if (!string.IsNullOrEmpty(search))
        {
            bool first = true;
            foreach (var prop in typeof(T).GetProperties().Where(p => p.GetCustomAttributes<DataTableSearchable>().Any()))
            {
                var att = prop.GetCustomAttributes<DataTableSearchable>().FirstOrDefault();
                if (includePiiFields || !att.IsPersonalInformation)
                {

                    if (!first)
                        searchBuilder.Append("OR ");
                    // The dot is added only when a prefix exists. The field name goes through the
                    // mapping when one is supplied.
                    if (string.IsNullOrEmpty(att.SQLSearchCondition))
                        searchBuilder.AppendFormat("{0}{1}{2} LIKE {3} ", att.SQLFieldPrefix, string.IsNullOrEmpty(att.SQLFieldPrefix) ? string.Empty : ".", sqlFieldMapping != null ? ReplaceDtoFieldWithSqlFields(prop.Name, sqlFieldMapping) : prop.Name, search);
                    else
                    {
                        searchBuilder.Append("(");
                        searchBuilder.AppendFormat(att.SQLSearchCondition, search);
                        searchBuilder.Append(") ");
                    }
                    first = false;
                }
            }
        }
        return searchBuilder.ToString();
    }

    /// <summary>
    /// Removes every '-' and trims what is left. Any '-' in the input means DESC, and otherwise the
    /// direction is ASC. For example, "-CreatedOn" becomes the mapped name plus " DESC". It returns
    /// null when the column is blank or fails sqlIdentifierRegex.
    /// </summary>
    public static string GetSqlSort(string sort, Dictionary<string, string> sqlFieldMapping)
    {
        if (sort != null)
        {
            string col = sort.Replace("-", "").Trim();
            if (!string.IsNullOrWhiteSpace(col) && sqlIdentifierRegex.IsMatch(col))
            {
                string direction = sort.Contains('-') ? " DESC" : " ASC";
                return $"{DataTableHelper.ReplaceDtoFieldWithSqlFields(col, sqlFieldMapping)}{direction}";
            }
        }
        return null;
    }

    public static string GetSqlFilterAndSearchConditions<T>(string filter, string search, int userTimeZoneId, bool includePiiFields, Dictionary<string, string> sqlFieldMapping)
    {
        var timezone = new TimeZoneMap().TimeZoneInfoById(userTimeZoneId);
        var advancedFilter = ParseAdvancedFilter(filter);
        var advancedFilterQuery = string.Empty;
        var propertiesToObfuscate = SecurityHelper.GetPropertiesToObfuscate<T>();
        IList<string> conditions = new List<string>();
        if (!string.IsNullOrEmpty(search))
        {
            var searchCondition = GetSearchQuery<T>("@SearchText", includePiiFields, sqlFieldMapping);
            if (!string.IsNullOrEmpty(searchCondition))
                conditions.Add($"({searchCondition})");
        }
        if (advancedFilter != null && advancedFilter.Count() > 0)
        {
            foreach (var filterCondition in advancedFilter)
            {
                // Filter names that are null or fail the identifier pattern are skipped, and only
                // names that pass are written into the SQL.
                if (filterCondition.Name == null || !sqlIdentifierRegex.IsMatch(filterCondition.Name))
                    continue;

                if (includePiiFields || !propertiesToObfuscate.Contains(filterCondition.Name))
                {
                    var name = sqlFieldMapping != null ? ReplaceDtoFieldWithSqlFields(filterCondition.Name, sqlFieldMapping) : filterCondition.Name;
                    switch ((filterCondition.Type ?? string.Empty).ToLower())
                    {
                        case "date":
                        case "datetime":
                            // Dates are parsed with the current culture and, when the time zone
                            // lookup succeeded, converted from the user's zone to UTC. They are
                            // then written in the sortable "s" format.
                            if (DateTime.TryParse(filterCondition.Value, out DateTime from))
                            {
                                if (timezone != null)
                                {
                                    from = TimeZoneInfo.ConvertTimeToUtc(from, timezone);
                                }
                                conditions.Add($"{name} >= '{from:s}'");
                            }
                            if (DateTime.TryParse(filterCondition.OtherValue, out DateTime to))
                            {
                                if (timezone != null)
                                {
                                    to = TimeZoneInfo.ConvertTimeToUtc(to, timezone);
                                }
                                conditions.Add($"{name} <= '{to:s}'");
                            }
                            break;
                        case "enum":
                            int number = 0;
                            // An integer value is written unquoted. Any other value is quoted and
                            // escaped.
                            if (int.TryParse(filterCondition.Value, out number))
                                conditions.Add($"{name} = {filterCondition.Value}");
                            else
                                conditions.Add($"{name} = '{EscapeSqlLiteral(filterCondition.Value)}'");
                            break;
                        case "boolean":
                            conditions.Add($"{name} = '{EscapeSqlLiteral(filterCondition.Value)}'");
                            break;
                        case "numeric":
                            var match = numericRegex.Match(filterCondition.Value);
                            if (match != null && match.Length > 0)
                            {
                                var op = match.Groups["operator"].Value;
                                double rightValueDouble = 0;
                                // Inside the switch, continue skips this whole filter condition
                                // and moves to the next one in the foreach.
                                if (!double.TryParse(match.Groups["rightValue"].Value, out rightValueDouble))
                                    continue;

                                if (op.Equals("-"))
                                {
                                    double leftValueDouble = 0;
                                    if (!double.TryParse(match.Groups["leftValue"].Value, out leftValueDouble))
                                        continue;

                                    // For example, "10-20" becomes "Field BETWEEN 10 AND 20",
                                    // which includes both ends.
                                    conditions.Add($"{name} BETWEEN {leftValueDouble} AND {rightValueDouble}");
                                }
                                else
                                {
                                    // SQL uses "<>", so "!=" is rewritten. The other operators
                                    // from the regex are passed through unchanged.
                                    op = op.Equals("!=") ? "<>" : op;
                                    conditions.Add($"{name} {op} {rightValueDouble}");
                                }
                            }
                            else
                            {
                                // A numeric filter without an operator becomes a substring match
                                // on the value cast to text.
                                conditions.Add($"CAST({name} AS NVARCHAR) LIKE '%{EscapeSqlLiteral(filterCondition.Value)}%'");
                            }
                            break;
                        default:
                            conditions.Add($"{name} LIKE '%{EscapeSqlLiteral(filterCondition.Value)}%'");
                            break;
                    }
                }
            }
        }
        if (conditions.Count() > 0)
        {
            advancedFilterQuery = $"({string.Join(" AND ", conditions)})";
        }
        return advancedFilterQuery;
    }

    /// <summary>
    /// With a null mapping or a blank name, the input is returned as it is. When the mapping lacks
    /// the key, TryGetValue sets newValue to null, so null is returned.
    /// </summary>
    public static string ReplaceDtoFieldWithSqlFields(string columnName, Dictionary<string, string> sqlFieldMapping)
    {
        var newValue = columnName;
        if (!string.IsNullOrWhiteSpace(columnName) && sqlFieldMapping != null)
        {
            sqlFieldMapping.TryGetValue(columnName, out newValue);
        }
        return newValue;
    }

    /// <summary>
    /// Doubles each single quote so the value stays inside a quoted SQL literal; for example, it's
    /// becomes it''s. A null value stays null.
    /// </summary>
    private static string EscapeSqlLiteral(string value)
    {
        return value?.Replace("'", "''");
    }
}
}
