/*
 * Carries a data table request's paging, sort, search and advanced filters, and ToQueryString
 * turns these into URL query parameters. Echo, IsSort, IsSearch, UserTimeZone, Selected and
 * ExcludeSelected are not written by ToQueryString.
 */
using Torrira.Resources.Translator;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Torrira.Agent.UIHelper.DTO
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
        public string Search { get; set; }
        public IEnumerable<AdvancedFilterCondition> AdvancedFilter { get; set; }

        public TimeZoneInfo UserTimeZone { get; set; }

        public string Selected { get; set; }

        public bool ExcludeSelected { get; set; }

        public DataTableParamsDTO() { }

        public DataTableParamsDTO(int pageLength)
        {
            this.PageLength = pageLength;
        }
        /// <summary>
        /// Example: Search "abc", SortColumn "Name" ascending, PageStart 0, PageLength 10 gives
        /// "?search=abc&amp;sort=+Name&amp;offset=0&amp;limit=10"; values are appended as they are.
        /// </summary>
        public string ToQueryString(bool addQuestionMark = true)
        {
            string output = string.Empty;
            if (!string.IsNullOrEmpty(this.Search))
            {
                output += "&search=" + this.Search;
            }
            if (!string.IsNullOrEmpty(this.SortColumn))
            {
                output += "&sort=" + (this.SortAscending ? "+" : "-") + this.SortColumn;
            }
            if (this.AdvancedFilter != null && this.AdvancedFilter.Count() > 0)
            {
                // Each condition is written as Name:Type:Value:OtherValue, the same layout the
                // AdvancedFilterCondition(string) constructor splits.
                output += "&filter=" + string.Join(",", this.AdvancedFilter.Select(x => string.Format("{0}:{1}:{2}:{3}", x.Name, x.Type, x.Value, x.OtherValue)));
            }

            // Offset is always written, so output is never empty and always starts with '&', which
            // Substring(1) drops.
            output += "&offset=" + this.PageStart.ToString();
            // A PageLength of 0 or less omits limit entirely.
            if (this.PageLength > 0)
            {
                output += "&limit=" + this.PageLength.ToString();
            }

            if (addQuestionMark)
                output = "?" + output.Substring(1);

            return output;
        }
    }
}
