using System.Collections.Generic;
using System.Linq;
using Evsano.API.Exceptions.SurveySimulator;

namespace Evsano.API.SAT
{
    /// <summary>
    /// Provides SAT interface for simulation
    /// </summary>
    public interface ISimulationFacade
    {
        /// <summary>
        /// Probabilities map value keys to probabilities, both as strings, for one variable of the
        /// simulation.
        /// </summary>
        void UpdateSimulationProbabilities(int clientId, int simulationId, int variableId, Dictionary<string, string> probabilities);
        void ExecuteSimulation(int clientId, int userId, int simulationId);
        /// <summary>
        /// Returns the progress of a simulation as an integer.
        /// </summary>
        int GetSimulationProgress(int simulationId);
        void DeleteSimulation(int clientId, int simulationId);

        /// <summary>
        /// State is stored along with a message.
        /// </summary>
        void UpdateSimulationState(int clientId, int simulationId, SimulationExecutionState state, string message);

        /// <summary>
        /// Removes simulation respondent from  database
        /// </summary>
        /// <param name="clientId"></param>
        /// <param name="surveyId"></param>
        /// <param name="simulationId"></param>
        int ClearSimulationRespondent(int clientId, int surveyId, int simulationId);
    }
}
