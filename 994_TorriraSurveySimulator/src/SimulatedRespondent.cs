/*
 * Respondent record that is tied to a simulation id when constructed and carries a PIN that only
 * this assembly can set.
 */
using Torrira.SurveyEngine.DAL;

namespace Torrira.SurveySimulator
{
    public class SimulatedRespondent : RespondentData
    {
        public SimulatedRespondent(int simulationId)
        {
            this.SimulationId = simulationId;
        }

        public string Pin { get; internal set; }
    }
}
