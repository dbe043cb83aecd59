/*
 * Serializable record of a view's id and its title string.
 */
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class DataViewsDTO
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string ViewTitle { get; set; }
    }
}
