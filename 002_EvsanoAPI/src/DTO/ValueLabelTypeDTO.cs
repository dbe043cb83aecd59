/*
 * Generic triple of a typed value, a display label and a type string; the empty constructor leaves
 * each at its default.
 */
using System;

namespace Evsano.API.DTO
{
    public class ValueLabelTypeDTO<T>
    {
        public T Value { get; set; }
        public string Label { get; set; }
        public string Type { get; set; }

        public ValueLabelTypeDTO()
        {

        }

        public ValueLabelTypeDTO(T value, string label, string type)
        {
            this.Value = value;
            this.Label = label;
            this.Type = type;
        }
    }
}
