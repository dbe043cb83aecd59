using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
    /// <summary>
    /// Settings for an interview simulation run, plus the agent it runs as and a flag that starts
    /// it once saved.
    /// </summary>
    [DataContract]
    public class SimulationDTO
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
        /// Seed for the simulation run; the same seed can be passed again to repeat a run.
        /// </summary>
        [DataMember]
        public int SimulationSeed { get; set; }
        
        /// <summary>
        /// Lets the simulation start right after it is saved; a refresh sends false, so the
        /// simulation does not start again.
        /// </summary>
        [DataMember]
        public bool StartSimulationNow { get; set; } // A pouvoir démarrer la simulation tout de suite après enregistrement. Ce ne sera pas le cas lors d'un rafraichissement
    }
}
