/*
 * Carries the paging, sorting, search and filter inputs of a table request, and the page of rows
 * returned with its record counts. Advanced filter clauses use the same four fields as
 * AdvancedFilterCondition.
 */
using System.Collections.Generic;

namespace CommandCenter.API
{
    public class DataTableParams
    {
        private string search;

        public int Echo { get; set; }
        public int PageStart { get; set; }
        public int PageLength { get; set; }
        public bool IsSort { get; set; }
        public string SortColumn { get; set; }
        public bool SortAscending { get; set; }
        public bool IsSearch { get; set; }
        public string Search
        {
            // Doubles each single quote, so O'Neil becomes O''Neil. A null search becomes an empty
            // string instead of null.
            get => this.search != null ? this.search.Replace("'", "''") : string.Empty;
            set => this.search = value;
        }

        /// <summary>
        /// Returns the stored text exactly as set, without quote doubling, so it can be null.
        /// </summary>
        public string SearchUnescaped => this.search;

        public Dictionary<string, object> QuickFilter { get; set; }

        public IEnumerable<DataTableAdvancedFilterCondition> AdvancedFilter { get; set; }
    }

    public class DataTableAdvancedFilterCondition
    {
        public string Name { get; set; }

        public string Value { get; set; }

        public string OtherValue { get; set; }

        public string Type { get; set; }
    }

    public class DataTableResult<T>
    {
        public IEnumerable<T> Data { get; set; }
        public string Language { get; set; }
        public int TotalRecords { get; set; }
        public int TotalDisplayedRecords { get; set; }
    }
}
