using Evsano.API.Survey;
using Torrira.SurveyEngine.DAL;

namespace Torrira.SurveySimulator
{
    /// <summary>
    /// The survey's settings for a simulation run: those of its current version, in simulation mode.
    /// </summary>
    public class SimulationSurveyProjectSettings : SurveyProjectSettings
    {
        public SimulationSurveyProjectSettings(SurveySettingsDTO survey, int clientId)
            : base(survey, clientId, 0, Evsano.API.Enums.ProjectMode.Simulation)
        { }
    }
}
