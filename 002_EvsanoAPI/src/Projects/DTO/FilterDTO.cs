/*
 * Lightweight data contract carrying only a filter's id and title, the same identifying pair found
 * on CaseFilterDTO.
 */
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class FilterDTO
    {
        public FilterDTO()
        {
            
        }

        [DataMember]
        public int FilterId { get; set; }

        [DataMember]
        public string FilterTitle { get; set; }
    }
}
