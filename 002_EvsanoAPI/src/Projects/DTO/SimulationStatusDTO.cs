/*
 * Reports a simulation's state as a SimulationStatus value, a message text, and whether aborting
 * is allowed.
 */
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class SimulationStatusDTO
    {
        [DataMember]
        public SimulationStatus Status { get; set; }
        
        [DataMember]
        public string Message { get; set; }
        
        [DataMember]
        public bool CanAbort { get; set; }
    }
}
