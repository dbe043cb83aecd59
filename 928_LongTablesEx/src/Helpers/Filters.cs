/*
 * Holds the grid's search JSON: a group operator and its rules.
 */
using System.Collections.Generic;

namespace LongTablesEx.Helpers
{
    public class Filters
    {
        public string groupOp { get; set; }
        public List<Rules> rules { get; set; }
    }
}
