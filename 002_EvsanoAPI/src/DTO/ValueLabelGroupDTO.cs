/*
 * Gives a group name to a sequence of typed value-label items.
 */
using System.Collections.Generic;

namespace Evsano.API.DTO
{
    public class ValueLabelGroupDTO<T>
    {
        public string Group { get; set; }
        public IEnumerable<ValueLabelDTO<T>> Items { get; set; }
    }
}
