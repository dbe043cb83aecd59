/*
 * Data contract holding a list of IVR scripts.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class ProntoIvrModuleDTO
    {
        [DataMember]
        public List<IvrScriptDTO> IvrScripts { get; set; }

        /// <summary>
        /// Starts the list empty. DataContractSerializer skips constructors, so a deserialized list
        /// comes from the payload.
        /// </summary>
        public ProntoIvrModuleDTO()
        {
            IvrScripts = new List<IvrScriptDTO>();
        }

    }
}
