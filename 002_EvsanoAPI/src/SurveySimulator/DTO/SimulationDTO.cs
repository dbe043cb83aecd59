/*
 * Holds a simulation's id, name, execution state, last run time and message, and the number of
 * respondents generated.
 */
using Evsano.API.DTO;
using Evsano.API.Exceptions.SurveySimulator;
using System;

namespace Evsano.API.SurveySimulator.DTO
{
    public class SimulationDTO
    {
        [DataTableSearchable]
        public int Id { get; set; }
        [DataTableSearchable]
        public string Name { get; set; }
        /// <summary>
        /// Nullable, so a simulation that has never run has no time or count.
        /// </summary>
        public DateTime? LastExecutionDateTime { get; set; }
        public int? GeneratedRespondentCount { get; set; }        
        public SimulationExecutionState State { get; set; }
        public string LastExecutionMessage { get; set; }        
    }
}
