/*
 * Holds one choice of a variable with its text and the probability assigned to it.
 */
using System;

namespace Evsano.API.SurveySimulator.DTO
{
    public class SimulationProbabilityDTO
    {
        public SimulationProbabilityDTO()
        {
        }

        public int VariableId { get; set; }
        public int ChoiceId { get; set; }
        public string ChoiceText { get; set; }
        public Double Probability { get; set; }        
    }

}
