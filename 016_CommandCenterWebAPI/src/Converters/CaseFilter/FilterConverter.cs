/*
 * Turns a FilterInfos collection into Filter objects that keep only each entry's id and title.
 */
using CommandCenter.API.Definition.CasesFilter;
using Torrira.Common.Data;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace CommandCenter.WebAPI.Converters.CaseFilter
{
    public class FilterConverter : DataTableConverter
    {
        public static IEnumerable<Filter> Convert(FilterInfos filterInfos)
        {
            // Cast throws InvalidCastException on enumeration if an item is not a FilterInfo.
            return filterInfos.Cast<FilterInfo>().Select(
                filterInfo => new Filter
                {
                    FilterId = filterInfo.FilterID,
                    FilterTitle = filterInfo.FilterTitle
                });
        }
    }
}
