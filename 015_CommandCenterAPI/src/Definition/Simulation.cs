
/*
 * Data-contract settings for a simulation run: how many records to simulate, the delay between
 * questions, the answer distribution, skip and record-creation switches, the agent, and a seed
 * value.
 */
using System.Runtime.Serialization;
using CommandCenter.API.Attributes;
namespace CommandCenter.API.Definition
{
    [DataContract]
    public class Simulation
    {
        [DataMember]
        public int NumberOfRecordsToSimulate { get; set; }
        [DataMember]
        public double DelayBetweenQuestions { get; set; }
        [DataMember]
        public string AnswerDistribution { get; set; }
        [DataMember]
        public bool EnableBackwardSkips { get; set; }
        [DataMember]
        public bool CreateNewRecords { get; set; }
        [DataMember]

        public int AgentId { get; set; }
        [DataMember]

        public string AgentName { get; set; }
        /// <summary>
        /// Seed value passed with the run settings.
        /// </summary>
        [DataMember]

        public int SimulationSeed { get; set; }
    }
}
