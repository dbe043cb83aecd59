/*
 * Row of per-period counts for one named entry. Name is the DataTableSearchable key, and each
 * count column (Total, LastWeek, LastMonth, LastSixMonths, LastYear) is also tagged searchable.
 */
using System;
using Evsano.API.DTO;

namespace Evsano.API.Panel
{
    public class PanelPerformanceDTO
    {
        [DataTableSearchable(IsKey = true)]
        public String Name { get; set; }
        [DataTableSearchable]
        public int Total { get; set; }
        [DataTableSearchable]
        public int LastWeek { get; set; }
        [DataTableSearchable]
        public int LastMonth { get; set; }
        [DataTableSearchable]
        public int LastSixMonths { get; set; }
        [DataTableSearchable]
        public int LastYear { get; set; }
    }
}
