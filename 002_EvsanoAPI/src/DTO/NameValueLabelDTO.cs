/*
 * Generic holder that pairs a typed value with a name and a display label; the empty constructor
 * leaves all three at their defaults.
 */
namespace Evsano.API.DTO
{
    public class NameValueLabelDTO<T>
    {

        public NameValueLabelDTO()
        {
        }

        public NameValueLabelDTO(string name, T value, string label)
        {
            this.Name = name;
            this.Value = value;
            this.Label = label;
        }

        public string Name { get; set; }
        public T Value { get; set; }
        public string Label { get; set; }
    }
}
