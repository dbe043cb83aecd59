/*
 * Holds a saved table layout: column settings keyed by column name, page length, quick filter,
 * style, sorting and a plain-text flag.
 */
using System.Collections.Generic;

namespace Evsano.API.DTO
{
    public class DataTableConfigDTO
    {
        public IDictionary<string, DataTableColumnConfigDTO> Columns { get; set; }

        /// <summary>
        /// PageLength and QuickFilter are nullable, so they can stay unset.
        /// </summary>
        public int? PageLength { get; set; }

        public int? QuickFilter { get; set; }

        public string Style { get; set; }

        public DataTableSortingConfigDTO Sorting { get; set; }

        public bool PlainText { get; set; }
    }
}
