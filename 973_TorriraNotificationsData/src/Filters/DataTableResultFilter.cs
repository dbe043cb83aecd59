/*
 * Turns a data-table request into a filtered, sorted and paged IQueryable using
 * System.Linq.Dynamic string expressions. The DataTableParamsDTO supplies the user's filters,
 * search text, sort and page, and the FilterConfiguration maps the table's column names to member
 * paths on T. GenerateQueryFilter is the entry point. It records the unfiltered count, applies the
 * quick filters, the search and the advanced filters, then sorts, records the filtered count and
 * finally skips and takes one page. TotalRecordsCount and DisplayedRecordsCount hold meaningful
 * values only after that call.
 */
using Evsano.API.DTO;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Dynamic;

namespace Torrira.Notifications.Data.Filters
{
    public class DataTableResultFilter<T>
    {
        /// <summary>
        /// Gets the amount of unfiltered records
        /// </summary>
        public int TotalRecordsCount { get; private set; }

        /// <summary>
        /// Gets the amount of filtered records
        /// </summary>
        public int DisplayedRecordsCount { get; private set; }


        DataTableParamsDTO Parameters { get; set; }
        FilterConfiguration FilterConfig { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataTableResultFilter{T}"/> class.
        /// </summary>
        /// <param name="tableFilter">Filters used to filter query</param>
        /// <param name="filterConfiguration">Configuration for filters</param>
        public DataTableResultFilter(DataTableParamsDTO tableFilter, FilterConfiguration filterConfiguration)
        {
            FilterConfig = filterConfiguration;
            Parameters = tableFilter;
        }

        /// <summary>
        /// Generates a query filter for filtering and sorting
        /// </summary>
        /// <param name="query">The query to filter</param>
        /// <returns>The filtered query</returns>
        public IQueryable<T> GenerateQueryFilter(IQueryable<T> query)
        {
            // Counted before any filter is added, so it is the size of the whole source query.
            // Count runs the query at this point.
            TotalRecordsCount = query.Count();

            query = GetQuickFilteredQuery(query);

            query = GetSearchQuery(query);

            query = GetAdvancedSeachQuery(query);

            // Sorting comes before Skip and Take so that pages follow a defined order. Entity
            // Framework also rejects Skip on an unordered query.
            query = Sort(query, Parameters.SortColumn, Parameters.SortAscending);

            // Counted after all filters but before paging, so it is the number of matching rows
            // across all pages, not the size of the returned page.
            DisplayedRecordsCount = query.Count();

            query = query.Skip(Parameters.PageStart);
            // A PageLength of zero or less disables Take, so every row from PageStart onward is
            // returned.
            if (Parameters.PageLength > 0)
            {
                query = query.Take(Parameters.PageLength);
            }
            return query;
        }

        /// <summary>
        /// Queries for Advanced Search
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public IQueryable<T> GetAdvancedSeachQuery(IQueryable<T> query)
        {
            if (Parameters.AdvancedFilter is null)
            {
                return query;
            }
            // Each condition adds its own Where, so all advanced conditions must hold together.
            var conditions = GetAdvancedFilterConditions();

            foreach (var item in conditions)
            {
                switch (item.Type)
                {
                    case "boolean":
                        // The boolean is written straight into the expression text. A value of "1"
                        // gives "Field=True", and any other value, including null, gives
                        // "Field=False".
                        var value = item.Value == "1" ? "True" : "False";
                        query = query.Where($"{item.FieldName}={value}");
                        break;
                    case "enum":
                        query = query.Where($"{item.FieldName}=@0", ConvertToFieldType(item.FieldName, item.Value));
                        break;
                    default:
                        // Any type other than boolean or enum becomes a substring match on the
                        // mapped field.
                        query = query.Where($"{item.FieldName}.Contains(@0)", item.Value);
                        break;
                }
            }
            return query;
        }

        /// <summary>
        /// Converts raw filter text to the CLR type of the member path, so dynamic LINQ can compare
        /// it with the right type. A null value stays null.
        /// </summary>
        private object ConvertToFieldType(string fieldName, object value)
        {
            if (value is null)
            {
                return null;
            }
            // Parses the path, for example "EventTypeGroup.Id", as a lambda over T only to read
            // the type of its result.
            var fieldType = DynamicExpression.ParseLambda(typeof(T), null, fieldName).Body.Type;
            var targetType = Nullable.GetUnderlyingType(fieldType) ?? fieldType;
            var text = value.ToString();
            if (targetType == typeof(string))
            {
                // Strips one pair of surrounding double quotes, so "\"abc\"" becomes "abc". A lone
                // quote character is shorter than two and is kept as it is.
                return text.Length >= 2 && text.StartsWith("\"") && text.EndsWith("\"")
                    ? text.Substring(1, text.Length - 2)
                    : text;
            }
            if (targetType.IsEnum)
            {
                // Parses the enum by name or by number, ignoring case. Text that matches neither
                // throws.
                return Enum.Parse(targetType, text.Trim(), true);
            }
            if (targetType == typeof(Guid))
            {
                return Guid.Parse(text.Trim());
            }
            // Uses the invariant culture, so for an int field "3" becomes 3 and for a decimal
            // field "1.5" becomes 1.5 whatever the server's locale. Text that cannot be converted
            // throws.
            return Convert.ChangeType(text.Trim(), targetType, CultureInfo.InvariantCulture);
        }

        private IEnumerable<AdvancedFilterCondition> GetAdvancedFilterConditions()
        {
            // Drops conditions whose name has no column mapping and swaps each remaining name for
            // its mapped member path. ToList builds the list once before the caller loops over it.
            return Parameters.AdvancedFilter.Where(x => FilterConfig.ColumnNameMapping.Keys.Contains(x.Name)).Select(x => new AdvancedFilterCondition
            {
                FieldName = FilterConfig.ColumnNameMapping[x.Name],
                Value = x.Value,
                Type = x.Type
            }).ToList();
        }

        /// <summary>
        /// Queries for Quick Search
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public IQueryable<T> GetQuickFilteredQuery(IQueryable<T> query)
        {
            if (Parameters.QuickFilter is null)
            {
                return query;
            }
            // Keys that are empty or have no column mapping are skipped.
            foreach (var t in Parameters.QuickFilter)
            {
                var fieldName = "";
                if (!string.IsNullOrEmpty(t.Key)
                    && FilterConfig.ColumnNameMapping.ContainsKey(t.Key))
                {
                    fieldName = FilterConfig.ColumnNameMapping[t.Key];

                    // The text values "IsNull" and "IsNotNull" act as markers for null checks. Any
                    // other value becomes an equality test after type conversion.
                    if (t.Value.ToString() == "IsNull")
                    {
                        query = query.Where(fieldName + " = null");
                    }
                    else if (t.Value.ToString() == "IsNotNull")
                    {
                        query = query.Where(fieldName + " <> null");
                    }
                    else
                    {
                        query = query.Where(fieldName + "=@0", ConvertToFieldType(fieldName, t.Value));
                    }
                }
            }
            return query;
        }

        /// <summary>
        /// Queries for normal search
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public IQueryable<T> GetSearchQuery(IQueryable<T> query)
        {
            if (!Parameters.IsSearch)
            {
                return query;
            }

            // Both steps narrow the same query, so a row must match in every search field and
            // every enum field.
            query = FindInSearchFields(query);
            query = FindInEnumFields(query);
            return query;
        }

        private IQueryable<T> FindInSearchFields(IQueryable<T> query)
        {
            foreach (var searchField in FilterConfig.SearchFields)
            {
                query = query.Where($"{searchField}.Contains(@0)", Parameters.Search);
            }

            return query;
        }
        private IQueryable<T> FindInEnumFields(IQueryable<T> query)
        {
            IEnumerable<string> searchResults;
            var search = Parameters.Search;
            // Collects the keys of translations whose display text contains the search text,
            // ignoring case. These are the stored values a user's wording can stand for.
            searchResults = from s in FilterConfig.TranslatedEnumMapping
                            where s.Value.IndexOf(search, StringComparison.InvariantCultureIgnoreCase) >= 0
                            select s.Key;
            foreach (var enumField in FilterConfig.EnumFields)
            {
                var where = string.Format("@0.contains({0})", enumField);
                // The matching keys are joined with commas into one string, and a row passes when
                // its field value is a substring of that string. For example, with keys
                // "Daily,Weekly", a Name of "Weekly" matches. If no translation matches, the
                // joined string is empty.
                query = query.Where(where, string.Join(",", searchResults));
            }

            return query;
        }

        /// <summary>
        /// Queries for sorting
        /// </summary>
        /// <param name="query"></param>
        /// <param name="columnName"></param>
        /// <param name="ascending"></param>
        /// <returns></returns>
        public IQueryable<T> Sort(IQueryable<T> query, string columnName, bool ascending)
        {
            var fieldName = "";
            // Column names that are empty or unmapped fall back to DefaultSortingField.
            if (!string.IsNullOrEmpty(columnName) && FilterConfig.ColumnNameMapping.ContainsKey(columnName))
            {
                fieldName = FilterConfig.ColumnNameMapping[columnName];
            }
            else
            {
                fieldName = FilterConfig.DefaultSortingField;
            }


            if (!ascending)
            {
                // For example, a column "GroupName" sorted descending in
                // NotificationSettingsFilter becomes "EventTypeGroup.Id desc".
                fieldName += " desc";
            }

            return query.OrderBy(fieldName);
        }

    }
}
