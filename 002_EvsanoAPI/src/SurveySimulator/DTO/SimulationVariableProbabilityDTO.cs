/*
 * Groups the choice probabilities of one variable with its question name and text; the list starts
 * empty and GetProportionTotal sums it.
 */
using System.Collections.Generic;
using System.Linq;

namespace Evsano.API.SurveySimulator.DTO
{
    public class SimulationVariableProbabilityDTO
    {
        public SimulationVariableProbabilityDTO()
        {
            // Starting with an empty list lets GetProportionTotal return 0 before any data is
            // added.
            ProbabilitiesData = new List<SimulationProbabilityDTO>();
        }
        public string VariableName { get; set; }
        public int VariableId { get; set; }
        public string QuestionName { get; set; }
        public string QuestionText { get; set; }
        public List<SimulationProbabilityDTO> ProbabilitiesData { get; set; }

        /// <summary>
        /// Sums every Probability, e.g. 0.2, 0.5 and 0.3 give 1.0; an empty list gives 0 and a list
        /// set to null throws.
        /// </summary>
        public double GetProportionTotal()
        {
            return ProbabilitiesData.Sum(proportion => proportion.Probability);
        }
    }
}
