/*
 * Project settings source for simulations. It passes its base a version of 0, Simulation mode and
 * the shared ProjectInfoCache. Settings are built by wrapping the survey's stored settings,
 * together with the client id, in SimulationSurveyProjectSettings.
 */
using Torrira.SurveyEngine.BLL.Caching;
using Torrira.SurveyEngine.DAL;
using Evsano.Data;
using Evsano.API.SurveyEngine;

namespace Torrira.SurveySimulator
{
    public class SimulationProjectInfoDataSource : FrameworkProjectDataWrapper
    {
        public SimulationProjectInfoDataSource(int clientId, int surveyId)
            : base(clientId, surveyId, 0, Evsano.API.Enums.ProjectMode.Simulation, ProjectInfoCache.Current)
        { }

        /// <summary>
        /// The version and projectMode arguments are not used when the settings are built.
        /// </summary>
        protected override ISurveyProjectSettings InitializeSurveySettings(int clientId, int surveyId, int version, Evsano.API.Enums.ProjectMode projectMode)
        {
            return new SimulationSurveyProjectSettings(DataContext.Current.Survey.GetSurveySettings(surveyId), clientId);
        }
    }
}
