using System.Collections.Generic;
using Evsano.API.SurveySimulator.DTO;

namespace A4Survey.Areas.Survey.Models
{
    /// <summary>
    /// A survey's respondent simulation as the simulation editor posts it (Survey SimulationController Create/Edit).
    /// Written from its callers.
    /// </summary>
    public class SimulationModel
    {
        public int SurveyId { get; set; }

        public int Id { get; set; }

        public string Name { get; set; }

        public int NumberOfCaseToGenerate { get; set; }

        public bool UseNoDispositionSample { get; set; }

        public bool DisableBackwardBranching { get; set; }
    }

    /// <summary>
    /// The answer proportions of a simulation: the variables shown, and the edited proportions posted back as JSON
    /// (variable id to answer id to proportion). Written from its callers.
    /// </summary>
    public class SimulationProportionModel
    {
        public int SurveyId { get; set; }

        public int Id { get; set; }

        public IEnumerable<SimulationVariableDTO> Variables { get; set; }

        public string ProportionsJson { get; set; }
    }
}
