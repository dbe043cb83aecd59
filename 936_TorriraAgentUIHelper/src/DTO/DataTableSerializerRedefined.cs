/*
 * Holds a grid request and its reply. DataTableParamsDTO carries paging, the global search, sort
 * directions per column and parsed advanced filters. DataTableResult<T> returns one page with the
 * full and filtered counts and the echoed request number. AdvancedFilterCondition turns one
 * pipe-separated text into a filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Torrira.Agent.UIHelper.DTO
{
    public class DataTableParamsDTO
    {
        public IEnumerable<AdvancedFilterCondition> AdvancedFilter { get; set; }
        public int Echo { get; set; }
        public int PageStart { get; set; }
        public int PageLength { get; set; }
        public string Search { get; set; }
        public bool HasSort { get { return Sorting.Count > 0; } }
        public bool IsSort { get { return Sorting.Count > 0 && !string.IsNullOrEmpty(SortColumn); } }
        public int ColumnsToSort
        {
            get
            {
                return Sorting.Values.Count(v => v == SortDirection.Asc || v == SortDirection.Desc);
            }
        }

        public string SortColumn
        {
            get
            {
                // Takes the first Sorting entry, in the dictionary's enumeration order, that is
                // Asc or Desc. When there is none, FirstOrDefault yields a default pair whose
                // Value is default(SortDirection), so "" is returned and IsSort becomes false.
                var keyValuePair = Sorting.FirstOrDefault(v => v.Value == SortDirection.Asc || v.Value == SortDirection.Desc);
                return keyValuePair.Value == default(SortDirection) ? "" : keyValuePair.Key;
            }
        }

        public bool SortAscending
        {
            get
            {
                var keyValuePair = Sorting.FirstOrDefault(v => v.Value == SortDirection.Asc || v.Value == SortDirection.Desc);
                // True only when that same first sorted entry is Asc, and false when no entry is
                // Asc or Desc.
                return keyValuePair.Value != default(SortDirection) && keyValuePair.Value == SortDirection.Asc;
            }
        }

        public IDictionary<string, SortDirection> Sorting { get; set; }

        public string RawSortColumn { get; set; }
    }

    public class AdvancedFilterCondition
    {
        public AdvancedFilterCondition(string s)
        {
            // Parts are read by position. "Status|eq|2" sets Name, Operator and Value.
            // "Status|eq|2|enum|" also sets Type to "enum" and OtherValue to "". With fewer than
            // three parts everything stays null, and Type and OtherValue are set only when there
            // are exactly five parts.
            string[] ssubs = s.Split('|');
            if (ssubs.Count() >= 3)
            {
                Name = ssubs[0];
                Operator = ssubs[1];
                Value = ssubs[2];
            }
            if (ssubs.Count() == 5)
            {
                Type = ssubs[3];
                OtherValue = ssubs[4];
            }
        }

        public string Name { get; set; }
        public string Operator { get; set; }
        public string Value { get; set; }
        public string OtherValue { get; set; }
        public string Type { get; set; }
    }

    public class DataTableResult<T>
    {
        public int Echo { get; set; }
        public int TotalRecords { get; set; }
        public int TotalDisplayedRecords { get; set; }
        public T[] Data { get; set; }
    }
}
