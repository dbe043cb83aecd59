/*
 * Carries the paging, sorting and search options of a table request; the constructor sets Echo and
 * PageStart to 0 and PageLength to 10, while the bool flags start false and the strings and
 * SearchList start null.
 */
using System.Collections.Generic;


namespace Torrira.WebScheduler.Library.Models 
{
    public class DataTableParamsDTO
    {
        public DataTableParamsDTO()
        {
            //default values
            this.Echo = 0;
            this.PageStart = 0;
            this.PageLength = 10;
        }

        public int Echo { get; set; }
        public int PageStart { get; set; }
        public int PageLength { get; set; }
        public bool IsSort { get; set; }
        public string SortColumn { get; set; }
        public bool SortAscending { get; set; }
        public bool IsSearch { get; set; }
        public string Search { get; set; }

        public Dictionary<string, string> SearchList { get; set; }
    }
}
