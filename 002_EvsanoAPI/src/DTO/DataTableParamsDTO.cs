/*
 * Carries the paging, sorting, search and filter settings of a data table request, and can turn
 * them back into a URL query string. ToQueryString adds each "&name=value" segment in a fixed
 * order: search, sort, qfilter, filter, offset, then limit. It uses ToQuerySort for the sort
 * segment. Search returns the text with single quotes doubled, while SearchUnescaped returns the
 * raw text that the query string percent-encodes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evsano.API.DTO
{
    public class DataTableParamsDTO
    {
        public int Echo { get; set; }
        public int PageStart { get; set; }
        public int PageLength { get; set; }
        public bool IsSort { get; set; }
        public string SortColumn { get; set; }
        public bool SortAscending { get; set; }
        public bool IsSearch { get; set; }
        private string search;
        public bool isPersonalDataObfuscated { get; set; }

        public string Search
        {
            // Returns empty instead of null and doubles each single quote, so O'Neil comes back as
            // O''Neil.
            get => this.search != null ? search.Replace("'", "''") : string.Empty;
            set => this.search = value;
        }
        public string SearchUnescaped
        {
            get => this.search;
        }
        public IEnumerable<string> VisibleColumns { get; set; }
        public Dictionary<string, object> QuickFilter { get; set; }
        public IEnumerable<AdvancedFilterConditionDTO> AdvancedFilter { get; set; }
        public TimeZoneInfo UserTimeZone { get; set; }
        public string Selected { get; set; }
        public bool ExcludeSelected { get; set; }

        public string ToQueryString(bool addQuestionMark = true)
        {
            string url = string.Empty;
            if (!string.IsNullOrEmpty(this.Search))
            {
                // The emptiness test reads Search, but the raw value is what gets encoded, so the
                // URL never carries doubled quotes.
                url += "&search=" + Uri.EscapeDataString(this.SearchUnescaped);
            }

            if (!string.IsNullOrEmpty(this.SortColumn)) { url += "&sort=" + this.ToQuerySort(); }

            if (QuickFilter != null && QuickFilter.Keys.Count() > 0)
            {
                // Each entry becomes key||value, entries are joined by semicolons, and the whole
                // string is encoded once; {status: 1} gives status||1 before encoding.
                url += "&qfilter=" + Uri.EscapeDataString(string.Join(";",
                                QuickFilter.Select(x => string.Format("{0}||{1}", x.Key, x.Value))
                            ));
            }

            if (AdvancedFilter != null && AdvancedFilter.Count() > 0)
            {
                // Each condition is written as Name||Type||Value||OtherValue in that order, and
                // conditions are joined by semicolons.
                url += "&filter=" + Uri.EscapeDataString(string.Join(";",
                                AdvancedFilter.Select(x => string.Format("{0}||{1}||{2}||{3}", x.Name, x.Type, x.Value, x.OtherValue))
                            ));
            }

            // The offset is added even when it is zero, so url is never empty by the time its
            // first character is removed below.
            url += "&offset=" + this.PageStart.ToString();

            // A limit of zero or less adds no limit segment.
            if (this.PageLength > 0) { url += "&limit=" + this.PageLength.ToString(); }

            if (addQuestionMark)
            {
                // Replaces the leading ampersand, so "&offset=0&limit=10" becomes
                // "?offset=0&limit=10"; without this step the result keeps its ampersand and can
                // be appended to an existing query.
                url = "?" + url.Substring(1);
            }

            return url;
        }

        public string ToQuerySort()
        {
            if (!string.IsNullOrEmpty(this.SortColumn))
            {
                // Ascending gets a plus sign and descending a minus, so column Name sorted
                // descending gives -Name.
                return (this.SortAscending ? "+" : "-") + this.SortColumn;
            }
            return "";
        }
    }

    /// <summary>
    /// One advanced filter condition, whose four string fields ToQueryString writes in the order
    /// Name, Type, Value, OtherValue.
    /// </summary>
    public class AdvancedFilterConditionDTO
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public string OtherValue { get; set; }
        public string Type { get; set; }
        
    }
}
