/*
 * Loads a client's simulation configuration and its choice probabilities, then generates the
 * configured number of simulated respondents one at a time through
 * RespondentSurveyProgressionSimulator, which is handed this object and so reaches the
 * probabilities and settings through it. Each respondent's run ends normally or through a redirect
 * or transfer exception, and is finalized either way. After every respondent the configuration row
 * is updated and saved with state, message, progression and generated count, so the stored
 * progress follows the run. A failure logs the error, records the Failed state and rethrows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evsano.API.Enums;
using Evsano.API.Exceptions.SurveySimulator;
using Evsano.API.SurveyEngine;
using Evsano.API.SurveySimulator;
using Evsano.Data;
using Evsano.Model.ClientDatabase;
using Torrira.Diagnostic;
using Torrira.StateManagement;
using Torrira.SurveyEngine.BLL;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.DAL;
using Torrira.SurveyEngine.DAL.Client;
using Torrira.SurveySimulator.Exceptions;

namespace Torrira.SurveySimulator
{
    /// <summary>
    /// Runs one simulation of the client database: generates its number of cases, each respondent
    /// taken through the survey with answers drawn from the simulation's choice probabilities, and
    /// records the run's state, progression and generated count on the simulation.
    /// </summary>
    public class SurveySimulator
    {
        private readonly int clientId;
        private readonly int simulationId;
        private readonly Evsano.Model.Client.IUnitOfWork unitOfWork;
        private readonly SimulationConfiguration configuration;
        /// <summary>
        /// Choice probabilities grouped by variable id, built once in the constructor and only read
        /// afterwards.
        /// </summary>
        private readonly Dictionary<int, List<ChoiceProbability>> probabilities;
        /// <summary>
        /// The part of this run's generated count already added to the configuration's total;
        /// UpdateState adds only the difference, so the stored total grows by the new respondents
        /// alone.
        /// </summary>
        private int generatedRecorded;

        public SurveySimulator(int clientId, int userId, int simulationId)
        {
            this.clientId = clientId;
            this.simulationId = simulationId;

            unitOfWork = DataContext.Config.GetClientEntities(clientId);
            configuration = unitOfWork.SimulationConfigurations.FirstOrDefault(simulation => simulation.Id == simulationId);
            if (configuration == null)
                throw new SimulationException(string.Format("Simulation {0} of client {1} not found", simulationId, clientId), null);

            // ToList runs the database query before grouping, so the grouping and the
            // ChoiceProbability objects are built in memory.
            probabilities = unitOfWork.ProbabilitySettings
                .Where(probability => probability.SimulationConfigurationId == simulationId)
                .ToList()
                .GroupBy(probability => probability.VariableId)
                .ToDictionary(variable => variable.Key, variable => variable.Select(probability => new ChoiceProbability(probability.ChoiceId, probability.Percentage)).ToList());
        }

        public int SurveyId
        {
            get { return configuration.SurveyId; }
        }

        public bool UseNoDispositionSample
        {
            get { return configuration.UseNoDispositionSample; }
        }

        /// <summary>
        /// The choice probabilities set for the variable; none when the simulation sets none.
        /// </summary>
        public IEnumerable<ChoiceProbability> GetProbabilities(int variableId)
        {
            List<ChoiceProbability> variableProbabilities;
            return probabilities.TryGetValue(variableId, out variableProbabilities) ? variableProbabilities : Enumerable.Empty<ChoiceProbability>();
        }

        public void Execute()
        {
            int generated = 0;
            try
            {
                // One thread state provider serves as the session state for every respondent of
                // the run.
                UpdateState(SimulationExecutionState.Running, string.Empty, 0, null);

                IStateProvider sessionStateProvider = new ThreadStateProvider();
                var client = new SimulationClient(new ClientDataManager(new EvsanoDataSource()).GetClient(clientId))
                {
                    DisableBackwardBranching = configuration.DisableBackwardBranching
                };
                RespondentContext.Current.ProjectMode = ProjectMode.Simulation;
                IProject project = client.GetSimulationProject(SurveyId, 0, simulationId);

                // Ids of respondents already simulated in this run, handed to each new respondent
                // simulator.
                var usedRespondentIds = new List<int>();
                for (int i = 0; i < configuration.NumberOfCaseToGenerate; i++)
                {
                    // Clears the shared simulation context before each respondent simulator is
                    // built.
                    SimulationContext.Current.Clear();
                    var respondentSimulator = new RespondentSurveyProgressionSimulator(this, project, sessionStateProvider, usedRespondentIds);
                    // The no-disposition sample is used up: no more respondents to simulate.
                    if (respondentSimulator.CurrentRespondentId == 0)
                        break;
                    usedRespondentIds.Add(respondentSimulator.CurrentRespondentId);

                    try
                    {
                        respondentSimulator.SimulateResponses();
                    }
                    catch (ServerRedirectOccuredException)
                    {
                        // The survey sent the respondent away: the interview ends here.
                    }
                    catch (ServerTransferOccuredException)
                    {
                        // The survey ended the interview.
                    }

                    respondentSimulator.FinalizeRespondent();
                    generated++;
                    // Progression is an integer percentage: 3 of 8 cases gives 300 / 8 = 37;
                    // generated never exceeds the case count, so the byte stays at most 100.
                    UpdateState(SimulationExecutionState.Running, string.Empty, generated, (byte)(generated * 100 / configuration.NumberOfCaseToGenerate));
                }

                // When the loop stops early because the sample is used up, the run is still
                // recorded Completed with progression 100 and the smaller count.
                configuration.LastCompletedExecutionDateTime = DateTime.UtcNow;
                UpdateState(SimulationExecutionState.Completed, string.Empty, generated, 100);
                Console.WriteLine("Simulation {0} completed: {1} respondents generated", simulationId, generated);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                try
                {
                    // Keeps the last saved progression; a failure while saving the state is only
                    // logged, so the original exception is the one rethrown.
                    UpdateState(SimulationExecutionState.Failed, e.Message, generated, configuration.ExecutionProgression);
                }
                catch (Exception stateException)
                {
                    Logger.Error(stateException);
                }
                throw;
            }
        }

        private void UpdateState(SimulationExecutionState state, string message, int generated, byte? progression)
        {
            configuration.State = (byte)state;
            configuration.LastExecutionMessage = message;
            configuration.LastExecutionDateTime = DateTime.UtcNow;
            // Example: stored total 50, generatedRecorded 3, generated 5 gives 50 + 5 - 3 = 52,
            // and generatedRecorded becomes 5 for the next call.
            configuration.GeneratedRespondentCount = (configuration.GeneratedRespondentCount ?? 0) + generated - generatedRecorded;
            generatedRecorded = generated;
            configuration.ExecutionProgression = progression;
            // Every state change is saved at once.
            unitOfWork.SaveChanges();
        }
    }
}
