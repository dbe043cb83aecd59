/*
 * Serializable record pairing a field's numeric id with its name.
 */
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class AccessTableFieldDTO
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Name { get; set; }
    }
}
