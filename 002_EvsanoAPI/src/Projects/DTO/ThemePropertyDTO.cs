/*
 * Holds one theme entry as element, property and value strings, with an optional parent.
 */
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class ThemePropertyDTO
    {
        /// <summary>
        /// The only constructor requires element, property and value; parent defaults to null when
        /// omitted.
        /// </summary>
        public ThemePropertyDTO(string element, string property, string value, string parent = null)
        {
            Element = element;
            Property = property;
            Value = value;
            Parent = parent;
        }

        [DataMember]
        public string Element { get; set; }

        [DataMember]
        public string Property { get; set; }

        [DataMember]
        public string Value { get; set; }

        [DataMember]
        public string Parent { get; set; }
    }
}
