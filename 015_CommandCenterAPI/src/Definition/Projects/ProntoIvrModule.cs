/*
 * Lists IVR scripts for ProntoModule.ProntoIvrModule; IvrScripts lacks DataContract, so
 * DataContractSerializer serializes its public read-write properties as a plain type.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Projects
{
    public class IvrScripts
    {
        public string Dnis { get; set; }
        public string ScriptName { get; set; }
        public int MaxLines { get; set; }
    }
    [DataContract]
    public class ProntoIvrModule
    {
        [DataMember]
        public IEnumerable<IvrScripts> IvrScripts { get; set; }
    }
}
