/*
 * Serializable record holding an id plus CSS and HTML strings, each exposed as a data member.
 */
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class DataViewDTO
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Css { get; set; }
        [DataMember]
        public string Html { get; set; }
    }
}
