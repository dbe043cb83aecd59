namespace Evsano.API.DTO
{
    /// <summary>
    /// The option entry (name, typed value, label) under the name that the data grids and exclusion
    /// lists use; it is NameValueLabelDTO.
    /// </summary>
    public class ValueLabelDTO<T> : NameValueLabelDTO<T>
    {
        public ValueLabelDTO()
        {
        }

        public ValueLabelDTO(T value, string label)
        {
            Value = value;
            Label = label;
        }
    }
}
