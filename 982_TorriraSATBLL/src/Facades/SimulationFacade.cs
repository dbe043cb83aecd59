using System;
using System.Collections.Generic;
using System.Linq;
using Evsano.API.Enums;
using Evsano.API.Exceptions.SurveySimulator;
using Evsano.API.SAT;
using Evsano.API.SurveySimulator.DTO;
using Evsano.Data;
using Evsano.Model;
using IUnitOfWork = Evsano.API.SAT.IUnitOfWork;
using ClientUnitOfWork = Evsano.Model.Client.IUnitOfWork;
using SimulationConfiguration = Evsano.Model.ClientDatabase.SimulationConfiguration;
using ProbabilitySetting = Evsano.Model.ClientDatabase.ProbabilitySetting;


namespace Torrira.SAT.BLL.Facades
{
    /// <summary>
    ///     Class SimulationFacade.
    /// </summary>
    /// <seealso cref="Torrira.SAT.BLL.Facades.BaseFacade" />
    public class SimulationFacade : BaseFacade, ISimulationFacade
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="SimulationFacade" /> class.
        /// </summary>
        /// <param name="unitOfWork">The unit of work.</param>
        /// <param name="context">The context.</param>
        public SimulationFacade(IUnitOfWork unitOfWork, IQuestionnaireContext context) : base(unitOfWork, context)
        {
        }

        /// <summary>
        ///     Executes the simulation.
        /// </summary>
        /// <param name="clientId">The client Id.</param>
        /// <param name="userId">The user Id.</param>
        /// <param name="simulationId">The simulation Id.</param>
        public void ExecuteSimulation(int clientId, int userId, int simulationId)
        {
            var simulationTask = new SimulationTaskDTO
            {
                SimulationId = simulationId,
                UserId = userId
            };

            // The timestamp has fourteen digits, from year down to second, in UTC. Two calls in
            // the same second for one survey get the same name.
            var taskName = string.Format("Survey {0} Simulation - {1}", this.context.QuestionnaireId,
                DateTime.UtcNow.ToString("yyyyMMddHHmmss"));

            // Queues a one-time task, submitted now. The payload is the serialized DTO, and its
            // full type name is passed alongside it.
            DataContext.Current.Task.CreateTask(userId, this.context.QuestionnaireId, taskName, string.Empty, ScheduleType.OneTimeOnly, DateTime.UtcNow,
                TaskStatus.Pending, Util.Serializer.Serialize(simulationTask),
                simulationTask.GetType().ToString(), TaskApplication.Simulation, null, null, null);
        }

        /// <summary>
        ///     Gets the simulation progress. Not supported.
        /// </summary>
        /// <param name="simulationId">The simulation Id.</param>
        /// <returns>The progress.</returns>
        public int GetSimulationProgress(int simulationId)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        ///     Updates the simulation probabilities.
        /// </summary>
        /// <param name="clientId">The client Id.</param>
        /// <param name="simulationId">The simulation Id.</param>
        /// <param name="variableId">The variable Id.</param>
        /// <param name="probabilities">The probabilities.</param>
        public void UpdateSimulationProbabilities(int clientId, int simulationId, int variableId, Dictionary<string, string> probabilities)
        {
            ClientUnitOfWork clientDatbaseUnitOfWork = DataContext.Config.GetClientEntities(clientId);

            // Probability settings are loaded with the configuration so that the lookups below
            // search its stored rows. The survey filter limits the match to the current
            // questionnaire.
            var simulationConfiguration =
                clientDatbaseUnitOfWork.SimulationConfigurations.Include(nameof(SimulationConfiguration.ProbabilitySettings)).Where(
                    simulation => simulation.Id == simulationId && simulation.SurveyId == this.context.QuestionnaireId).FirstOrDefault();

            foreach (string choiceIdStr in probabilities.Keys)
            {
                int choiceId;
                double percentage;

                // Entries are skipped without error when the key is not an integer or the value is
                // not a number. Values are parsed with the current culture, so a decimal comma or
                // point is read according to the thread's settings.
                if (int.TryParse(choiceIdStr, out choiceId) && double.TryParse(probabilities[choiceIdStr], out percentage))
                {
                    // Settings are matched on both variable and choice, so the simulation keeps
                    // one setting per pair. An existing one is overwritten and a new one is
                    // appended.
                    var probSetting = simulationConfiguration.ProbabilitySettings.FirstOrDefault(o => o.VariableId == variableId && o.ChoiceId == choiceId);

                    if (probSetting != null)
                    {
                        probSetting.Percentage = percentage;
                    }
                    else
                    {
                        simulationConfiguration.ProbabilitySettings.Add(new ProbabilitySetting
                        {
                            SimulationConfigurationId = simulationConfiguration.Id,
                            VariableId = variableId,
                            ChoiceId = choiceId,
                            Percentage = percentage
                        });
                    }
                }
            }
            // One save per call, so every insert and update from the dictionary is written
            // together. An empty dictionary changes nothing.
            clientDatbaseUnitOfWork.SaveChanges();
        }

        /// <summary>
        ///     Deletes the simulation.
        /// </summary>
        /// <param name="clientId">The client Id.</param>
        /// <param name="simulationId">The simulation Id.</param>
        public void DeleteSimulation(int clientId, int simulationId)
        {
            ClientUnitOfWork clientDatbaseUnitOfWork = DataContext.Config.GetClientEntities(clientId);

            // The lookup is by Id alone, unlike the probability update, which also requires the
            // current survey.
            var simulationConfiguration = clientDatbaseUnitOfWork.SimulationConfigurations.Where(o => o.Id == simulationId).FirstOrDefault();

            clientDatbaseUnitOfWork.SimulationConfigurations.Remove(simulationConfiguration);
            clientDatbaseUnitOfWork.SaveChanges();
        }

        /// <summary>
        ///     Updates the state of the simulation.
        /// </summary>
        /// <param name="clientId">The client Id.</param>
        /// <param name="simulationId">The simulation Id.</param>
        /// <param name="state">The state.</param>
        /// <param name="message">The message.</param>
        public void UpdateSimulationState(int clientId, int simulationId, SimulationExecutionState state, string message)
        {
            ClientUnitOfWork clientDatbaseUnitOfWork = DataContext.Config.GetClientEntities(clientId);

            var simulationConfiguration = clientDatbaseUnitOfWork.SimulationConfigurations.Where(o => o.Id == simulationId).FirstOrDefault();
            // The state is stored as a byte, so the enum's values must stay within 0 to 255.
            simulationConfiguration.State = (byte) state;
            simulationConfiguration.LastExecutionMessage = message;
            // The time is recorded in UTC, matching the task scheduling above.
            simulationConfiguration.LastExecutionDateTime = DateTime.UtcNow;

            clientDatbaseUnitOfWork.SaveChanges();
        }

        /// <summary>
        ///     Clear simulated respondents
        /// </summary>
        /// <param name="clientId">The client id.</param>
        /// <param name="surveyId">The survey id.</param>
        /// <param name="simulationId">The simulation id.</param>
        /// <returns>The number of simulated respondents deleted.</returns>
        public int ClearSimulationRespondent(int clientId, int surveyId, int simulationId) => DataContext.Get(clientId).Respondent[surveyId].DeleteRespondents(simulationId);
    }
}
