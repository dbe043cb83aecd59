/*
 * Data contract holding two lists of ThemePropertyDTO entries, Definitions and CSS, that travel
 * together as one appearance.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class AppearanceDTO
    {
        public AppearanceDTO()
        {
            // Both lists start empty, so a new instance can be filled with Add without null
            // checks.
            Definitions = new List<ThemePropertyDTO>();
            CSS = new List<ThemePropertyDTO>();
        }
        
        [DataMember]
        public List<ThemePropertyDTO> Definitions { get; set; }

        [DataMember]
        public List<ThemePropertyDTO> CSS { get; set; }
    }
}
