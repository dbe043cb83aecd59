
/*
 * Data-contract status report for a simulation: current state, a message, and whether it can be
 * aborted.
 */
using System.Runtime.Serialization;
using CommandCenter.API.Attributes;
namespace CommandCenter.API.Definition
{
    [DataContract]
    public class SimulationStatus
    {
        /// <summary>
        /// Fully qualified because this class shares the name SimulationStatus with the enum.
        /// </summary>
        [DataMember]
        public Enums.SimulationStatus Status { get; set; }
        [DataMember]
        public string Message { get; set; }
        [DataMember]
        public bool CanAbort { get; set; }
    }
}
