/*
 * A data-contract id and name pair for a simulation agent.
 */
using System;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition
{
    [DataContract]
    public class SimulationAgents
    {
        [DataMember]
        public Int32 Id { get; set; }

        [DataMember]
        public string Name { get; set; }
    }
}
