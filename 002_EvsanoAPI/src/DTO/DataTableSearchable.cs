/*
 * Attribute that marks a property for data table search; it is searchable by default and can carry
 * key, personal-field and SQL text options.
 */
using System;

namespace Evsano.API.DTO
{
    public class DataTableSearchable: Attribute
    {
        public bool IsSearchable { get; set; } = true;
        public bool IsKey { get; set; }
        public bool IsPersonalField { get; set; }
        public string SQLSearchCondition { get; set; }
        public string SQLFieldPrefix { get; set; }
    }
}
