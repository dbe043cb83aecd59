/*
 * Plain data holder describing a lookup table: its id, name, row count and an optional
 * modification date.
 */
using System;

namespace Evsano.API.WebAPI.Definition.Client
{
    public class LookupTableDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int RowCount { get; set; }
        public DateTime? ModificationDate { get; set; }
    }
}
